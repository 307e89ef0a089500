/*
 * Builds an in-memory module configuration and runs DapGenerator.GenerateDapConfig over it. The
 * IoHwAb and RTE modules are filled in, together with the system elements their references name,
 * and the Dap module starts empty. Main then prints what the generator left: the Dap module's
 * contexts, groups, blocks and signals, followed by the SignalPort and DapSignalRef values on the
 * IoHwAb ports and RTE containers. The tests build their fixture from Build, so renaming a
 * container or element path here changes the paths those tests look up.
 */
using System;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Variables;
using torneTec.SystemDesk.Plugins.BasicSw.Dap;

namespace DapExample
{
    /// <summary>
    /// Does the host's part: builds a module configuration, lets the Dap plug-in generate the Dap
    /// module from it and prints the result.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Only the Dap module comes back empty. All four values share one configuration, so a
            // reference made in one module resolves to containers and elements of the others.
            var (configuration, dap, rte, iohw) = Build();

            // The return value is not used here. The call fills the Dap module in place and, as
            // the tests assert, sets SignalPort on IoHwAb ports and DapSignalRef on RTE
            // containers. The stub RawMessage writes submitted messages to standard output, so
            // they come out ahead of the listing.
            DapGenerator.GenerateDapConfig(configuration, dap, rte, iohw);

            // The blank line separates the generator's messages from the listing.
            Console.WriteLine();
            foreach (var context in dap.DapContext)
            {
                Console.WriteLine("Context {0} ({1})", context.GetName(), context.DapContextKind);
                foreach (var group in context.DapGroup)
                {
                    // DapOsTaskRef is null for a group whose IoHwAb signal group names no OS task,
                    // as Slow here, so it prints as "-".
                    Console.WriteLine("  Group {0}: entry {1}, exit {2}, OS task {3}", group.GetName(), group.DapEntryFunctionName, group.DapExitFunctionName, group.DapOsTaskRef ?? "-");
                    foreach (var block in group.DapBlock)
                    {
                        Console.WriteLine("    Block {0}", block.GetName());
                        // Array size and unit are nullable and print as "-". Descriptions can hold
                        // line breaks (the tests expect service descriptions of the form
                        // "name:\n\ntext"), so they are flattened to keep each signal on two
                        // lines.
                        foreach (var signal in block.DapSignal)
                            Console.WriteLine("      Signal {0}: {1} {2}, {3}, array size {4}, unit {5}, init value \"{6}\"\n        {7}",
                                signal.GetName(), signal.DapAccessFunctionName, signal.DapAccessMethod, signal.DapBaseType,
                                signal.DapArraySize?.ToString() ?? "-", signal.DapUnit ?? "-", signal.DapInitValue, signal.Description.Replace("\n", " "));
                    }
                }
            }

            Console.WriteLine();
            Console.WriteLine("References written back:");
            foreach (var port in iohw.IoHwAbSignal.SenderReceiver)
                Console.WriteLine("  IoHwAb {0}.SignalPort = {1}", port.GetName(), port.SignalPort);
            foreach (var port in iohw.IoHwAbSignal.ClientServer)
                Console.WriteLine("  IoHwAb {0}.SignalPort = {1}", port.GetName(), port.SignalPort);
            foreach (var service in rte.RteIntervention.RteInterventionService)
            {
                // Index 0 assumes each input and output has at least one DataAccessPoint, as Build
                // adds exactly one. With none, the Collection indexer throws
                // ArgumentOutOfRangeException.
                Console.WriteLine("  Rte {0} input DapSignalRef = {1}", service.GetName(), service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef);
                Console.WriteLine("  Rte {0} output DapSignalRef = {1}", service.GetName(), service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef);
            }
            foreach (var enable in rte.RteIntervention.RteInterventionServiceEnable)
                Console.WriteLine("  Rte {0}.DapSignalRef = {1}", enable.GetName(), enable.DapSignalRef);
        }

        /// <summary>The module configuration: IoHwAb and RTE filled in, the Dap module empty.</summary>
        public static (ModuleConfiguration Configuration, IDap Dap, IRte Rte, IIoHwAb IoHwAb) Build()
        {
            // References resolve through this object. Resolve first walks module and container
            // names, then falls back to an element stored under the exact same path string, with
            // no normalising of the path.
            var configuration = new ModuleConfiguration();

            // System elements that the IoHwAb and RTE references name
            var kmh = new ScalingValue { Unit = new UnitValue { DisplayName = "km/h" } };
            // This element has a scaling but no data type. The tests expect the VehicleSpeed
            // signal as float64 with unit km/h and init "0", taken from the required com spec
            // because this port reads (INPUT).
            configuration.AddElement("/Interfaces/VehicleSpeed/Speed", new DataElementValue
            {
                Name = "Speed",
                Scaling = kmh,
                RequiredComSpec = new ComSpecValue { InitValue = new ConstantValue { Name = "SpeedInit", ValueAsString = "0" } },
            });
            // There are four portions to match ArrayWidth 4, and the tests expect the Lamps
            // signal's init text as "1, 0, 0, 1".
            var lampsInit = new ArrayConstantValue { Name = "LampsInit" };
            foreach (var value in new[] { "1", "0", "0", "1" })
                lampsInit.Portions.Add(new ArrayConstantPortion { PortionValue = new ConstantValue { ValueAsString = value } });
            configuration.AddElement("/Interfaces/Lamps/Lamps", new DataElementValue
            {
                Name = "Lamps",
                DataType = new DataTypeValue { BaseType = BaseTypeKind.UInt16 },
                ArrayWidth = 4,
                ProvidedComSpec = new ComSpecValue { InitValue = lampsInit },
            });
            // The tests expect a client/server signal to take its type from the first argument, so
            // Voltage comes out as sint16.
            var readVoltage = new OperationValue();
            readVoltage.Arguments.Add(new ArgumentValue { DataType = new DataTypeValue { BaseType = BaseTypeKind.SInt16 } });
            configuration.AddElement("/Interfaces/Adc/ReadVoltage", readVoltage);
            // A data type with elements is a record. The tests expect one intervention signal per
            // element, named service side plus "_" plus element, such as StatusService_In_Speed
            // (float64, km/h) and StatusService_Out_Gear (sint8). Both carry the record's init
            // value "3".
            var status = new DataTypeValue();
            status.Elements.Add(new DataElementValue { Name = "Speed", Scaling = kmh });
            status.Elements.Add(new DataElementValue { Name = "Gear", DataType = new DataTypeValue { BaseType = BaseTypeKind.SInt8 } });
            configuration.AddElement("/Interfaces/VehicleStatus/Status", new DataElementValue
            {
                Name = "Status",
                DataType = status,
                ProvidedComSpec = new ComSpecValue { InitValue = new ConstantValue { ValueAsString = "3" } },
            });

            // IoHwAb: two signal groups, sender/receiver and client/server signals
            var iohw = configuration.AddModule<IIoHwAb>("IoHwAb");
            // SignalGroupRef "/IoHwAb/Fast" resolves as module IoHwAb, then child Fast of this
            // list, because a list adds no path segment. Only Fast gets an OS task; the tests
            // expect a warning naming Slow.
            iohw.IoHwAbSignalGroup.AddNew("Fast").OsTaskRef = "/Os/Task_10ms";
            iohw.IoHwAbSignalGroup.AddNew("Slow");
            var speed = iohw.IoHwAbSignal.SenderReceiver.AddNew("VehicleSpeed");
            // By the paths the tests look up, INPUT puts a signal in the group's Read block
            // (Fast_Read) and OUTPUT in its Write block (Slow_Write).
            speed.Direction = EnumDirection.INPUT;
            speed.SignalGroupRef = "/IoHwAb/Fast";
            // The tests expect the component port in the signal description, as in "Generated for
            // /IoHwAbComponent/Lamps".
            speed.ComponentPort = "/IoHwAbComponent/VehicleSpeed";
            speed.DataElementRef.Add("/Interfaces/VehicleSpeed/Speed");
            var lamps = iohw.IoHwAbSignal.SenderReceiver.AddNew("Lamps");
            lamps.Direction = EnumDirection.OUTPUT;
            lamps.SignalGroupRef = "/IoHwAb/Slow";
            lamps.ComponentPort = "/IoHwAbComponent/Lamps";
            lamps.DataElementRef.Add("/Interfaces/Lamps/Lamps");
            // A client/server signal names an operation through OperationRef instead of a data
            // element through DataElementRef.
            var voltage = iohw.IoHwAbSignal.ClientServer.AddNew("Voltage");
            voltage.Direction = EnumDirection.INPUT;
            voltage.SignalGroupRef = "/IoHwAb/Fast";
            voltage.ComponentPort = "/IoHwAbComponent/Adc";
            voltage.OperationRef.Add("/Interfaces/Adc/ReadVoltage");

            // RTE: an intervention service on a record data element, switched by an enable
            var rte = configuration.AddModule<IRte>("Rte");
            // When this is false, the tests expect the generator to leave no TestPoints context.
            rte.RteIntervention.RteInterventionEnabled = true;
            // The enable names no data element. The tests expect a boolean signal StatusEnable_In,
            // init "0", in block Default_Read.
            rte.RteIntervention.RteInterventionServiceEnable.AddNew("StatusEnable");
            var service = rte.RteIntervention.RteInterventionService.AddNew("StatusService");
            service.Description = "Overrides the vehicle status.";
            // This resolves as module Rte, then the sub-container RteIntervention (the stub names
            // it after its property), then StatusEnable in that container's list.
            service.RteInterventionServiceEnableRef = "/Rte/RteIntervention/StatusEnable";
            service.RteInterventionServiceDataElementRef = "/Interfaces/VehicleStatus/Status";
            service.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput = EnumRteInterventionServiceInput.Signal;
            // The generator writes DapSignalRef into the first access point of each side, for
            // example "/Dap/TestPoints/Default/StatusService_In".
            service.RteInterventionServiceInput.DataAccessPoint.AddNew("DataAccessPoint");
            service.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput = EnumRteInterventionServiceOutput.Signal;
            service.RteInterventionServiceOutput.DataAccessPoint.AddNew("DataAccessPoint");

            // The Dap module is added last and left empty. It still has to be added to this
            // configuration, or paths starting with "/Dap" would not resolve through
            // GetReferenceTarget.
            return (configuration, configuration.AddModule<IDap>("Dap"), rte, iohw);
        }
    }
}
