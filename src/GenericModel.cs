using System.ComponentModel;
using torneTec.SystemDesk.Entities;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using System.Resources;
using System.Reflection;
using System.ComponentModel.Design;
using System.Drawing.Design;
namespace torneTec.SystemDesk.Plugins.BasicSw.Dap
{
    /// <summary> Base interface of all client/server operations</summary>
    public interface IClientServer : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This parameter determines the maximum age of a signals value in seconds.</summary>
        [Description(@"This parameter determines the maximum age of a signals value in seconds.")]
        double Age { get; set; }
        /// <summary>The direction defines whether this signal shall be sent or received.</summary>
        [Description(@"The direction defines whether this signal shall be sent or received.")]
        EnumDirection Direction { get; set; }
        /// <summary>Reference to the sample function that will be used to sample this signal. For Age = 0 this information will be ignored.</summary>
        [Description(@"Reference to the sample function that will be used to sample this signal. For Age = 0 this information will be ignored.")]
        string SampleFunctionRef { get; set; }
        /// <summary>This is a choice reference to an IO port to input/output the signal.</summary>
        [Description(@"This is a choice reference to an IO port to input/output the signal.")]
        string SignalPort { get; set; }
        /// <summary>Reference to the client/server interface operation. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.</summary>
        [Description(@"Reference to the client/server interface operation. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.")]
        CmnEcuConfigBaseServices.IParameters<string> OperationRef { get; }
        /// <summary>Reference to the port of the IoHwActraction service component.</summary>
        [Description(@"Reference to the port of the IoHwActraction service component.")]
        string ComponentPort { get; set; }
        /// <summary>Reference to the signal group this signal is contained in.</summary>
        [Description(@"Reference to the signal group this signal is contained in.")]
        string SignalGroupRef { get; set; }
    }
    
    
    
    /// <summary>The direction defines if this signal shall be sent or received.</summary>
    [Description(@"The direction defines if this signal shall be sent or received.")]
    public enum EnumDirection {
        /// <summary>
        /// Values 0 and 1 are the stored form of the choice; renumbering changes how stored
        /// configurations are read back.
        /// </summary>
        INPUT = 0,
        OUTPUT = 1,
            }
    
    
    /// <summary>Describes the context where the data access points are used, e.g. IoPoints, TestPoints, or RawDataAccessPoints</summary>
    public interface IDapContext : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>Describes the type of context where the data access points are used, e.g. 'IoPoints', 'TestPoints', or 'RawDataAccessPoints'.</summary>
        [Description(@"Describes the type of context where the data access points are used, e.g. 'IoPoints', 'TestPoints', or 'RawDataAccessPoints'.")]
        EnumDapContextKind DapContextKind { get; set; }
        /// <summary>All DataAccessPoints which are mapped to the same DapGroup are read or written as a bundle. In ConfigurationDesk/SCALEXIO a DapGroup corresponds to a functional module.</summary>
        [Description(@"All DataAccessPoints which are mapped to the same DapGroup are read or written as a bundle. In ConfigurationDesk/SCALEXIO a DapGroup corresponds to a functional module.")]
        CmnEcuConfigBaseServices.IContainers<IDapGroup> DapGroup { get; }
    }
    
    
    /// <summary>Describes the type of context where the data access points are used, e.g. 'IoPoints', 'TestPoints', or 'RawDataAccessPoints'.</summary>
    [Description(@"Describes the type of context where the data access points are used, e.g. 'IoPoints', 'TestPoints', or 'RawDataAccessPoints'.")]
    public enum EnumDapContextKind {
        /// <summary>
        /// The numeric values are the stored form; adding a kind needs a new number so existing
        /// values keep their meaning.
        /// </summary>
        IoPoints = 0,
        TestPoints = 1,
        RawDataAccessPoints = 2,
            }
    
    
    /// <summary>Momentary or logical IO unit which means that all signals inside the DapGroup must be read or written at the same point of time.</summary>
    public interface IDapGroup : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>Name of the C-function or macro which is called before the first element of the data group is read or written. Typically, this entry function is called in an OsTask before invoking the root function (runnable), which contains the data accesses.</summary>
        [Description(@"Name of the C-function or macro which is called before the first element of the data group is read or written. Typically, this entry function is called in an OsTask before invoking the root function (runnable), which contains the data accesses.")]
        string DapEntryFunctionName { get; set; }
        /// <summary>Name of the C-function or macro which is called after the last element of the data group is read or written. Typically, this exit function is called in an OsTask after invoking the root function (runnable), which contains the data accesses.</summary>
        [Description(@"Name of the C-function or macro which is called after the last element of the data group is read or written. Typically, this exit function is called in an OsTask after invoking the root function (runnable), which contains the data accesses.")]
        string DapExitFunctionName { get; set; }
        /// <summary>Reference of the OsTask which provides the context for the entry and exit functions of this data group. The entry and exit functions may be invoked directly in the task body or in an root function (runnable) called from this task.</summary>
        [Description(@"Reference of the OsTask which provides the context for the entry and exit functions of this data group. The entry and exit functions may be invoked directly in the task body or in an root function (runnable) called from this task.")]
        string DapOsTaskRef { get; set; }
        /// <summary>All DapSignals which are mapped to the same DapBlock are treated as a logical unit. In ConfigurationDesk/SCALEXIO an DapBlock corresponds to a model port block. All elements mapped to an DapBlock must have the same DapAccessMethod, e.g. ReadByReference.</summary>
        [Description(@"All DapSignals which are mapped to the same DapBlock are treated as a logical unit. In ConfigurationDesk/SCALEXIO an DapBlock corresponds to a model port block. All elements mapped to an DapBlock must have the same DapAccessMethod, e.g. ReadByReference.")]
        CmnEcuConfigBaseServices.IContainers<IDapBlock> DapBlock { get; }
    }
    
    
    /// <summary>All DapSignals which are mapped to the same DapBlock are treated as a logical unit. In ConfigurationDesk/SCALEXIO an DapBlock corresponds to a model port block. All elements mapped to an DapBlock must have the same DapAccessMethod, e.g. ReadByReference.</summary>
    public interface IDapBlock : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>Describes a signal at a data access point, i.e. a point where the V-ECU implementation reads (writes) data  from (to) the simulator backplane. These signals are candidates for being connected to IO drivers or to an environment model.</summary>
        [Description(@"Describes a signal at a data access point, i.e. a point where the V-ECU implementation reads (writes) data  from (to) the simulator backplane. These signals are candidates for being connected to IO drivers or to an environment model.")]
        CmnEcuConfigBaseServices.IContainers<IDapSignal> DapSignal { get; }
    }
    
    
    /// <summary>Describes a signal at a data access point, i.e. a point where the V-ECU implementation reads (writes) data  from (to) the simulator backplane. These signals are candidates for being connected to IO drivers or to an environment model.</summary>
    public interface IDapSignal : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>Describes the data flow direction and the signature of the access function, e.g. 'ReadByReference' or 'WriteByReference'.</summary>
        [Description(@"Describes the data flow direction and the signature of the access function, e.g. 'ReadByReference' or 'WriteByReference'.")]
        EnumDapAccessMethod DapAccessMethod { get; set; }
        /// <summary>Name of the C-function or macro to access the data. It depends on the context if this data access represents a read or write access.</summary>
        [Description(@"Name of the C-function or macro to access the data. It depends on the context if this data access represents a read or write access.")]
        string DapAccessFunctionName { get; set; }
        /// <summary>Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.</summary>
        [Description(@"Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.")]
        EnumDapBaseType DapBaseType { get; set; }
        /// <summary>Number of array elements, if the DataAccessPoint is an array. Otherwise (for scalar parameters) this parameter is not set. Only one-dimensional arrays are supported.</summary>
        [Description(@"Number of array elements, if the DataAccessPoint is an array. Otherwise (for scalar parameters) this parameter is not set. Only one-dimensional arrays are supported.")]
        long? DapArraySize { get; set; }
        /// <summary>Unit of the DapSignal as a string, e.g. 'm', or 's'. The unit is only used for information purposes, not for adaptations of scalings.</summary>
        [Description(@"Unit of the DapSignal as a string, e.g. 'm', or 's'. The unit is only used for information purposes, not for adaptations of scalings.")]
        string DapUnit { get; set; }
        /// <summary>Initial value of the DapSignal. This value is returned by read accesses until the value is overwritten the first time. Note that this can be an array of values which are separated by commas, e.g. '1, 2, 3'. As always, floating point values must be given in InvariantCulture, i.e. with a decimal point, not a comma. If the initial value is not specified, it is assumed to be zero.</summary>
        [Description(@"Initial value of the DapSignal. This value is returned by read accesses until the value is overwritten the first time. Note that this can be an array of values which are separated by commas, e.g. '1, 2, 3'. As always, floating point values must be given in InvariantCulture, i.e. with a decimal point, not a comma. If the initial value is not specified, it is assumed to be zero.")]
        string DapInitValue { get; set; }
    }
    
    
    /// <summary>Describes the data flow direction and the signature of the access function, e.g. 'ReadByReference' or 'WriteByReference'.</summary>
    [Description(@"Describes the data flow direction and the signature of the access function, e.g. 'ReadByReference' or 'WriteByReference'.")]
    public enum EnumDapAccessMethod {
        /// <summary>
        /// The access method sets the data flow direction for every signal in a block; all signals
        /// of one block must share the same method.
        /// </summary>
        ReadByReference = 0,
        WriteByReference = 1,
            }
    
    
    /// <summary>Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.</summary>
    [Description(@"Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.")]
    public enum EnumDapBaseType {
        /// <summary>
        /// Order runs boolean, unsigned widths, signed widths, then floats, numbered 0 to 8.
        /// Fixed-point signals have no entry of their own and are stored as float64.
        /// </summary>
        boolean = 0,
        uint8 = 1,
        uint16 = 2,
        uint32 = 3,
        sint8 = 4,
        sint16 = 5,
        sint32 = 6,
        float32 = 7,
        float64 = 8,
            }
    /// <summary>Configuration interface of the Dap module.</summary>
    [torneTec.CmnEcuConfigBaseServices.DefinitionRefAttribute(@"/torneTec_Sim/Dap")]
    public interface IDap : torneTec.CmnEcuConfigBaseServices.IModule
    {
        /// <summary>Describes the context where the data access points are used, e.g. IoPoints, TestPoints, or RawDataAccessPoints</summary>
        [Description(@"Describes the context where the data access points are used, e.g. IoPoints, TestPoints, or RawDataAccessPoints")]
        CmnEcuConfigBaseServices.IContainers<IDapContext> DapContext { get; }
    }
    /// <summary>Configuration interface of the IoHwAb module</summary>
    [torneTec.CmnEcuConfigBaseServices.DefinitionRefAttribute(@"/torneTec_Sim/IoHwAb")]
    [torneTec.CmnEcuConfigBaseServices.RefinedDefinitionRefAttribute(@"/AUTOSAR/IoHwAb")]
    public interface IIoHwAb : torneTec.CmnEcuConfigBaseServices.IModule
    {
        /// <summary>This container contains the configuration (parameters) of functions that are used to sample the signals</summary>
        [Description(@"This container contains the configuration (parameters) of functions that are used to sample the signals")]
        CmnEcuConfigBaseServices.IContainers<IIoHwAbSampleFunction> IoHwAbSampleFunction { get; }
        /// <summary>This container contains the configuration (parameters) of all signals groups implemented in the IO Hardware Abstraction Module</summary>
        [Description(@"This container contains the configuration (parameters) of all signals groups implemented in the IO Hardware Abstraction Module")]
        CmnEcuConfigBaseServices.IContainers<IIoHwAbSignalGroup> IoHwAbSignalGroup { get; }
        /// <summary>This container contains the description of signals.</summary>
        [Description(@"This container contains the description of signals.")]
        IIoHwAbSignal IoHwAbSignal { get; }
        /// <summary>This container contains common description for the IO Hardware Abstraction module</summary>
        [Description(@"This container contains common description for the IO Hardware Abstraction module")]
        IIoHwAbGeneral IoHwAbGeneral { get; }
    }
    
    /// <summary>This container contains common description for the IO Hardware Abstraction module</summary>
    public interface IIoHwAbGeneral : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This parameter determines the sample time of a default sample function in seconds. This will be used if age is not provided for signals.</summary>
        [Description(@"This parameter determines the sample time of a default sample function in seconds. This will be used if age is not provided for signals.")]
        double DefaultSampleFunctionSampleTime { get; set; }
    }
    
    /// <summary>This container contains the configuration (parameters) of functions that are used to sample the signals</summary>
    public interface IIoHwAbSampleFunction : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This parameter sets the sample time of the function in seconds.</summary>
        [Description(@"This parameter sets the sample time of the function in seconds.")]
        double SampleTime { get; set; }
        /// <summary>This parameter sets the activation offset of the function in seconds.</summary>
        [Description(@"This parameter sets the activation offset of the function in seconds.")]
        double ActivationOffset { get; set; }
    }
    
    /// <summary>This container contains the configuration (parameters) of all signals groups implemented in the IO Hardware Abstraction Module</summary>
    public interface IIoHwAbSignalGroup : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This parameter determines the maximum age of the values of all signals within this group in seconds. Overrides the age defined by a signal.</summary>
        [Description(@"This parameter determines the maximum age of the values of all signals within this group in seconds. Overrides the age defined by a signal.")]
        double Age { get; set; }
        /// <summary>
        ///                       The parameter depicts the reference to the OS Task in which the runnable for sampling will be called.
        ///                     </summary>
        [Description(@"
                      The parameter depicts the reference to the OS Task in which the runnable for sampling will be called.
                    ")]
        string OsTaskRef { get; set; }
    }
    
    /// <summary>This container contains the description of signals.</summary>
    public interface IIoHwAbSignal : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This container contains the description of signals for sender/receiver interfaces.</summary>
        [Description(@"This container contains the description of signals for sender/receiver interfaces.")]
        CmnEcuConfigBaseServices.IContainers<ISenderReceiver> SenderReceiver { get; }
        /// <summary>This container contains the description of signals for client/server interfaces.</summary>
        [Description(@"This container contains the description of signals for client/server interfaces.")]
        CmnEcuConfigBaseServices.IContainers<IClientServer> ClientServer { get; }
    }
    
    /// <summary>This container contains the description of signals for sender/receiver interfaces.</summary>
    public interface ISenderReceiver : torneTec.CmnEcuConfigBaseServices.IModuleContainer
    {
        /// <summary>This parameter determines the maximum age of a signals value in seconds.</summary>
        [Description(@"This parameter determines the maximum age of a signals value in seconds.")]
        double Age { get; set; }
        /// <summary>The direction defines if this signal shall be sent or received.</summary>
        [Description(@"The direction defines if this signal shall be sent or received.")]
        EnumDirection Direction { get; set; }
        /// <summary>Reference to the sample function that will be used to sample the signals in this group.</summary>
        [Description(@"Reference to the sample function that will be used to sample the signals in this group.")]
        string SampleFunctionRef { get; set; }
        /// <summary>This is a choice reference to an IO port to input/output the signal.</summary>
        [Description(@"This is a choice reference to an IO port to input/output the signal.")]
        string SignalPort { get; set; }
        /// <summary>Reference to the DataElement. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.</summary>
        [Description(@"Reference to the DataElement. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.")]
        CmnEcuConfigBaseServices.IParameters<string> DataElementRef { get; }
        /// <summary>Reference to the port of the IoHwActraction service component.</summary>
        [Description(@"Reference to the port of the IoHwActraction service component.")]
        string ComponentPort { get; set; }
        /// <summary>Reference to the signal group this signal is contained in.</summary>
        [Description(@"Reference to the signal group this signal is contained in.")]
        string SignalGroupRef { get; set; }
    }
}
