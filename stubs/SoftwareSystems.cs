// Stand-in for the host's system model elements (namespaces under
// torneTec.SystemDesk.Entities.SoftwareSystems), which cannot be had here: the elements that
// IoHwAb and RTE references resolve to, as plain classes.
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Variables;

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Datatype
{
    /// <summary>The base types of the system model.</summary>
    public enum BaseTypeKind
    {
        Boolean,
        UInt8,
        UInt16,
        UInt32,
        UInt64,
        SInt8,
        SInt16,
        SInt32,
        SInt64,
        Float32,
        Float64,
    }

    public class DataTypeValue
    {
        public BaseTypeKind BaseType { get; set; }
        public long? ArrayWidth { get; set; }
        /// <summary>The elements of a record type; empty for any other type.</summary>
        public List<DataElementValue> Elements { get; } = new List<DataElementValue>();
    }

    public class ScalingValue
    {
        public UnitValue Unit { get; set; }
    }

    public class UnitValue
    {
        public string DisplayName { get; set; }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements
{
    public class DataElementValue
    {
        public string Name { get; set; }
        public ScalingValue Scaling { get; set; }
        public DataTypeValue DataType { get; set; }
        public ComSpecValue ProvidedComSpec { get; set; }
        public ComSpecValue RequiredComSpec { get; set; }
        public long? ArrayWidth { get; set; }
    }

    public class ComSpecValue
    {
        public ConstantValue InitValue { get; set; }
    }

    public class OperationValue
    {
        public List<ArgumentValue> Arguments { get; } = new List<ArgumentValue>();
    }

    public class ArgumentValue
    {
        public ScalingValue Scaling { get; set; }
        public DataTypeValue DataType { get; set; }
        public long? ArrayWidth { get; set; }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Variables
{
    public class ConstantValue
    {
        public string Name { get; set; }
        public string ValueAsString { get; set; }
    }

    public class ArrayConstantValue : ConstantValue
    {
        public List<ArrayConstantPortion> Portions { get; } = new List<ArrayConstantPortion>();
    }

    public class ArrayConstantPortion
    {
        public ConstantValue PortionValue { get; set; }
    }

    public class ComplexConstantValue : ConstantValue
    {
    }
}
