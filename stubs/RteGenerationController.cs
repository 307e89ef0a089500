// Stand-in for the host's RTE module configuration and RTE generator helper
// (torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes), which cannot be had
// here: the intervention part that the Dap plug-in reads and writes back.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Variables;

namespace torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes
{
    /// <summary>Configuration interface of the RTE module.</summary>
    public interface IRte : IModule
    {
        IRteIntervention RteIntervention { get; }
    }

    public interface IRteIntervention : IModuleContainer
    {
        bool RteInterventionEnabled { get; set; }
        IContainers<IRteInterventionService> RteInterventionService { get; }
        IContainers<IRteInterventionServiceEnable> RteInterventionServiceEnable { get; }
    }

    public interface IRteInterventionService : IModuleContainer
    {
        string RteInterventionServiceEnableRef { get; set; }
        /// <summary>Reference to the data element that the service intervenes on.</summary>
        string RteInterventionServiceDataElementRef { get; set; }
        IRteInterventionServiceInput RteInterventionServiceInput { get; }
        IRteInterventionServiceOutput RteInterventionServiceOutput { get; }
    }

    public interface IRteInterventionServiceInput : IModuleContainer
    {
        EnumRteInterventionServiceInput? NullableChoiceRteInterventionServiceInput { get; set; }
        IContainers<IRteInterventionDataAccessPoint> DataAccessPoint { get; }
    }

    public interface IRteInterventionServiceOutput : IModuleContainer
    {
        EnumRteInterventionServiceOutput? NullableChoiceRteInterventionServiceOutput { get; set; }
        IContainers<IRteInterventionDataAccessPoint> DataAccessPoint { get; }
    }

    public interface IRteInterventionDataAccessPoint : IModuleContainer
    {
        string DapSignalRef { get; set; }
    }

    public interface IRteInterventionServiceEnable : IModuleContainer
    {
        EnumRteInterventionServiceEnableInput RteInterventionServiceEnableInput { get; set; }
        string DapSignalRef { get; set; }
    }

    public enum EnumRteInterventionServiceInput
    {
        Signal,
    }

    public enum EnumRteInterventionServiceOutput
    {
        Signal,
    }

    public enum EnumRteInterventionServiceEnableInput
    {
        Default,
    }

    /// <summary>One signal of an intervention service's input or output.</summary>
    public interface IInterventionSignalInfo
    {
        string Name { get; }
        BaseTypeKind BaseType { get; }
        long? ArrayWidth { get; }
        double[] InitValues { get; }
        string Unit { get; }
        bool HasScaling { get; }
    }

    public static class RteInterventionHelper
    {
        public static string GetInterventionServiceInputName(IRte rte, IRteInterventionService service)
        {
            return service.GetName() + "_In";
        }

        public static string GetInterventionServiceOutputName(IRte rte, IRteInterventionService service)
        {
            return service.GetName() + "_Out";
        }

        public static string GetInterventionServiceEnableInputName(IRte rte, IRteInterventionServiceEnable serviceEnable)
        {
            return serviceEnable.GetName() + "_In";
        }

        /// <summary>
        /// The signals of the data element that the service intervenes on: one named as given for a
        /// plain type, one per element ("name_element") for a record type.
        /// </summary>
        public static List<IInterventionSignalInfo> GetInterventionServiceSignals(IRte rte, IRteInterventionService service, string name)
        {
            var dataElement = rte.GetReferenceTarget(service.RteInterventionServiceDataElementRef) as DataElementValue;
            if (dataElement == null)
                return new List<IInterventionSignalInfo>();

            var initValues = InitValues((dataElement.ProvidedComSpec ?? dataElement.RequiredComSpec)?.InitValue);
            if (dataElement.DataType != null && dataElement.DataType.Elements.Count > 0)
                return dataElement.DataType.Elements.Select(element => SignalInfo(name + "_" + element.Name, element, initValues)).ToList();
            return new List<IInterventionSignalInfo> { SignalInfo(name, dataElement, initValues) };
        }

        private static IInterventionSignalInfo SignalInfo(string name, DataElementValue element, double[] initValues)
        {
            return new InterventionSignalInfo
            {
                Name = name,
                BaseType = element.DataType?.BaseType ?? default,
                ArrayWidth = element.ArrayWidth ?? element.DataType?.ArrayWidth,
                InitValues = initValues,
                Unit = element.Scaling?.Unit?.DisplayName,
                HasScaling = element.Scaling != null,
            };
        }

        /// <summary>The numbers of a plain or array constant; null for none or a complex one.</summary>
        private static double[] InitValues(ConstantValue value)
        {
            var texts = value is ArrayConstantValue array ? array.Portions.Where(portion => portion?.PortionValue != null).Select(portion => portion.PortionValue.ValueAsString)
                : value == null || value is ComplexConstantValue ? null : new[] { value.ValueAsString };
            return texts?.Select(text => double.Parse(text, CultureInfo.InvariantCulture)).ToArray();
        }

        private class InterventionSignalInfo : IInterventionSignalInfo
        {
            public string Name { get; set; }
            public BaseTypeKind BaseType { get; set; }
            public long? ArrayWidth { get; set; }
            public double[] InitValues { get; set; }
            public string Unit { get; set; }
            public bool HasScaling { get; set; }
        }
    }
}
