/*
 * Checks DapGenerator against the example configuration from Program.Build. Each test starts from
 * a fresh configuration, runs the generator, then reads the Dap module back by qualified path and
 * checks the references written into the IoHwAb ports and RTE access points. Messages are captured
 * by redirecting standard output, because the stub RawMessage writes each one as a line of the
 * form "Severity ModuleName main-sub-code: parameters". Several tests run the generator twice on
 * the same modules to check that a rerun reuses containers and removes those whose source is gone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Variables;
using torneTec.SystemDesk.Plugins.BasicSw.Dap;
using Xunit;

// Messages are read from standard output, so the tests redirect it one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DapPlugin.Tests
{
    /// <summary>
    /// Containers are addressed by qualified path, as in
    /// "/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed": module, context, group, block, then signal.
    /// </summary>
    public class DapGeneratorTests
    {
        private readonly ModuleConfiguration configuration;
        private readonly IDap dap;
        private readonly IRte rte;
        private readonly IIoHwAb iohw;

        /// <summary>
        /// xUnit makes a new instance for every test, so each test starts from its own
        /// configuration with the Dap module empty. Changes made in one test do not reach the next.
        /// </summary>
        public DapGeneratorTests()
        {
            (configuration, dap, rte, iohw) = DapExample.Program.Build();
        }

        /// <summary>Runs the generator as the host does and returns the messages it submitted.</summary>
        private string Generate(IRte rteModule, IIoHwAb iohwModule)
        {
            // Output is swapped for a StringWriter because the stub RawMessage writes every
            // submitted message to Console.
            var messages = new StringWriter();
            var console = Console.Out;
            Console.SetOut(messages);
            try
            {
                DapGenerator.GenerateDapConfig(configuration, dap, rteModule, iohwModule);
            }
            finally
            {
                // The finally block restores the real writer even when the generator throws;
                // without it, all later output would go into this writer.
                Console.SetOut(console);
            }
            return messages.ToString();
        }

        private string Generate()
        {
            return Generate(rte, iohw);
        }

        private IDapSignal Signal(string path)
        {
            // The path resolves from the module name down. A missing container gives null, which
            // the cast lets through; a container of another kind throws InvalidCastException.
            return (IDapSignal)dap.GetReferenceTarget(path);
        }

        private ISenderReceiver Port(string name)
        {
            // This gives null when no port has that name, for example after Lamps is removed.
            return iohw.IoHwAbSignal.SenderReceiver.GetContainerByName(name);
        }

        [Fact]
        public void SenderReceiverSignalsBecomeIoPoints()
        {
            string messages = Generate();

            var fast = (IDapGroup)dap.GetReferenceTarget("/Dap/IoPoints/Fast");
            Assert.Equal(("Dap_Entry_Fast", "Dap_Exit_Fast", "/Os/Task_10ms"), (fast.DapEntryFunctionName, fast.DapExitFunctionName, fast.DapOsTaskRef));
            var speed = Signal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed");
            // The casts give each tuple element the same type on both sides, so Assert.Equal
            // compares the two tuples element by element.
            Assert.Equal(("Dap_Read_VehicleSpeed", EnumDapAccessMethod.ReadByReference, EnumDapBaseType.float64, (long?)null, "km/h", "0"),
                (speed.DapAccessFunctionName, speed.DapAccessMethod, speed.DapBaseType, speed.DapArraySize, speed.DapUnit, speed.DapInitValue));
            var lamps = Signal("/Dap/IoPoints/Slow/Slow_Write/Lamps");
            // Lamps has no scaling, so its unit is expected to be null. Its array constant gives
            // the init text with ", " between the values.
            Assert.Equal(("Dap_Write_Lamps", EnumDapAccessMethod.WriteByReference, EnumDapBaseType.uint16, (long?)4, (string)null, "1, 0, 0, 1"),
                (lamps.DapAccessFunctionName, lamps.DapAccessMethod, lamps.DapBaseType, lamps.DapArraySize, lamps.DapUnit, lamps.DapInitValue));
            Assert.Equal("Generated for /IoHwAbComponent/Lamps", lamps.Description);
            Assert.Equal("/Dap/IoPoints/Slow/Slow_Write/Lamps", Port("Lamps").SignalPort);
            // This matches the information message with code 1011 whose first parameter is IoHwAb.
            Assert.Contains("103-180-1011: IoHwAb", messages);
        }

        [Fact]
        public void ClientServerSignalsTakeTheFirstArgument()
        {
            Generate();
            var voltage = Signal("/Dap/IoPoints/Fast/Fast_Read/Voltage");
            Assert.Equal(("Dap_Read_Voltage", EnumDapBaseType.sint16, (long?)null, (string)null),
                (voltage.DapAccessFunctionName, voltage.DapBaseType, voltage.DapArraySize, voltage.DapUnit));

            // The operation object is the one held by the configuration, so changing it here is
            // seen by the next Generate on the same modules.
            var argument = ((OperationValue)iohw.GetReferenceTarget("/Interfaces/Adc/ReadVoltage")).Arguments[0];
            argument.Scaling = new ScalingValue { Unit = new UnitValue { DisplayName = "V" } };
            argument.ArrayWidth = 2;
            Generate();
            voltage = Signal("/Dap/IoPoints/Fast/Fast_Read/Voltage");
            // Adding a scaling to the first argument is expected to switch the type from sint16 to
            // float64 and bring its unit, and ArrayWidth 2 becomes the array size.
            Assert.Equal((EnumDapBaseType.float64, (long?)2, "V"), (voltage.DapBaseType, voltage.DapArraySize, voltage.DapUnit));
        }

        [Fact]
        public void RegenerationKeepsTheConfigurationAndDropsWhatIsGone()
        {
            Generate();
            // After a second run on unchanged input, the snapshot must match. Assert.Same then
            // checks by reference that the same signal objects were kept, not recreated.
            var first = Snapshot();
            var speed = Signal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed");
            var speedIn = Signal("/Dap/TestPoints/Default/StatusService_In/StatusService_In_Speed");
            Generate();
            Assert.Equal(first, Snapshot());
            Assert.Same(speed, Signal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed"));
            Assert.Same(speedIn, Signal("/Dap/TestPoints/Default/StatusService_In/StatusService_In_Speed"));

            // Removing Lamps leaves group Slow without signals, and the rerun is expected to
            // remove the group too.
            iohw.IoHwAbSignal.SenderReceiver.Remove(Port("Lamps"));
            // A stale SignalPort pointing at an old path is expected to be rewritten to the
            // signal's current path.
            Port("VehicleSpeed").SignalPort = "/Dap/IoPoints/Old/Old_Read/VehicleSpeed";
            ((DataElementValue)rte.GetReferenceTarget("/Interfaces/VehicleStatus/Status")).DataType.Elements.RemoveAt(1);
            // Gear, index 1 of the record's elements, is gone, so its intervention signal is
            // expected to be dropped.
            Generate();
            Assert.Null(dap.GetReferenceTarget("/Dap/TestPoints/Default/StatusService_In/StatusService_In_Gear"));
            Assert.Null(dap.GetReferenceTarget("/Dap/IoPoints/Slow"));
            Assert.Equal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed", Port("VehicleSpeed").SignalPort);
            Assert.NotNull(Signal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed"));
        }

        /// <summary>Each generated container with its values, and each reference written back, sorted.</summary>
        private List<string> Snapshot()
        {
            var lines = new List<string>();
            foreach (var context in dap.DapContext)
            {
                lines.Add(context.GetName() + " " + context.DapContextKind);
                foreach (var group in context.DapGroup)
                {
                    // Null values, such as Slow's DapOsTaskRef, join as empty text, so such lines
                    // still compare.
                    lines.Add(string.Join("|", ((ContainerBase)group).GetQualifiedName(false), group.DapEntryFunctionName, group.DapExitFunctionName, group.DapOsTaskRef));
                    lines.AddRange(group.DapBlock.SelectMany(block => block.DapSignal).Select(signal => string.Join("|",
                        ((ContainerBase)signal).GetQualifiedName(false), signal.DapAccessFunctionName, signal.DapAccessMethod, signal.DapBaseType,
                        signal.DapArraySize, signal.DapUnit, signal.DapInitValue, signal.Description)));
                }
            }
            lines.AddRange(iohw.IoHwAbSignal.SenderReceiver.Select(port => port.SignalPort));
            lines.AddRange(iohw.IoHwAbSignal.ClientServer.Select(port => port.SignalPort));
            lines.AddRange(rte.RteIntervention.RteInterventionService.SelectMany(service => new[]
                { service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef, service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef }));
            lines.AddRange(rte.RteIntervention.RteInterventionServiceEnable.Select(enable => enable.DapSignalRef));
            // Ordinal sorting makes the comparison independent of container order and of the
            // current culture.
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }

        [Fact]
        public void WithoutIoHwAbTheIoPointsContextGoes()
        {
            Generate();
            // The first run creates the IoPoints context. The second, without IoHwAb, is expected
            // to remove it and report information 1005.
            string messages = Generate(rte, null);
            Assert.DoesNotContain(dap.DapContext, context => context.DapContextKind == EnumDapContextKind.IoPoints);
            Assert.Contains("Information DapPlugin 103-180-1005:", messages);
        }

        [Fact]
        public void SignalGroupRules()
        {
            // A group without an OS task is warned about and still created
            var speed = Port("VehicleSpeed");
            // This points VehicleSpeed at a group that does not exist and gives it a stale
            // SignalPort, to check both the unresolved reference and the clearing of the old link.
            speed.SignalGroupRef = "/IoHwAb/Missing";
            speed.SignalPort = "/Dap/IoPoints/Old/Old_Read/VehicleSpeed";
            string messages = Generate();
            // The stub joins message parameters with ", ", so "Slow, " is the group name followed
            // by its link text.
            Assert.Contains("Warning DapPlugin 103-180-1006: Slow, ", messages);
            Assert.Null(((IDapGroup)dap.GetReferenceTarget("/Dap/IoPoints/Slow")).DapOsTaskRef);

            // A port whose group does not resolve gets no signal, and its stale link is cleared
            Assert.DoesNotContain(dap.DapContext[0].DapGroup.SelectMany(group => group.DapBlock).SelectMany(block => block.DapSignal),
                signal => signal.GetName() == "VehicleSpeed");
            // The link is expected to be cleared to string.Empty, not null.
            Assert.Equal(string.Empty, speed.SignalPort);
        }

        [Fact]
        public void InterventionServicesBecomeTestPoints()
        {
            var status = (DataElementValue)rte.GetReferenceTarget("/Interfaces/VehicleStatus/Status");
            // A third record element is added, so the test covers more than the two elements Build
            // defines.
            status.DataType.Elements.Add(new DataElementValue { Name = "Odometer", DataType = new DataTypeValue { BaseType = BaseTypeKind.UInt64 } });
            // A second service on the same enable leaves the enable naming the first
            rte.RteIntervention.RteInterventionService.AddNew("SecondService").RteInterventionServiceEnableRef = "/Rte/RteIntervention/StatusEnable";
            Generate();

            // A service is described by its name, a colon, a blank line, then its own Description.
            const string serviceDescription = "StatusService:\n\nOverrides the vehicle status.";
            var speedIn = Signal("/Dap/TestPoints/Default/StatusService_In/StatusService_In_Speed");
            Assert.Equal(("Dap_Read_StatusService_In_Speed", EnumDapAccessMethod.ReadByReference, EnumDapBaseType.float64, "km/h", "3"),
                (speedIn.DapAccessFunctionName, speedIn.DapAccessMethod, speedIn.DapBaseType, speedIn.DapUnit, speedIn.DapInitValue));
            Assert.Equal("Generated as input signal for intervention service " + serviceDescription, speedIn.Description);
            var gearOut = Signal("/Dap/TestPoints/Default/StatusService_Out/StatusService_Out_Gear");
            Assert.Equal(("Dap_Write_StatusService_Out_Gear", EnumDapAccessMethod.WriteByReference, EnumDapBaseType.sint8),
                (gearOut.DapAccessFunctionName, gearOut.DapAccessMethod, gearOut.DapBaseType));
            Assert.Equal("Generated as output signal for intervention service " + serviceDescription, gearOut.Description);
            Assert.Equal(EnumDapBaseType.uint8, Signal("/Dap/TestPoints/Default/StatusService_In/StatusService_In_Odometer").DapBaseType);

            var service = rte.RteIntervention.RteInterventionService[0];
            // The references name the block, not a single signal, because each service side gets a
            // block of its own under group Default.
            Assert.Equal("/Dap/TestPoints/Default/StatusService_In", service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef);
            Assert.Equal("/Dap/TestPoints/Default/StatusService_Out", service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef);

            // Unlike service signals, the enable signal goes into the shared block Default_Read of
            // group Default.
            var enable = Signal("/Dap/TestPoints/Default/Default_Read/StatusEnable_In");
            Assert.Equal((EnumDapBaseType.boolean, "0", (long?)null), (enable.DapBaseType, enable.DapInitValue, enable.DapArraySize));
            Assert.Equal("Generated for service enable input StatusEnable for service " + serviceDescription, enable.Description);
            Assert.Equal("/Dap/TestPoints/Default/Default_Read/StatusEnable_In", rte.RteIntervention.RteInterventionServiceEnable[0].DapSignalRef);
        }

        [Fact]
        public void WithoutRteOrInterventionThereAreNoTestPoints()
        {
            // With the RTE intact, information 1011 is expected to name Rte.
            Assert.Contains("Information DapPlugin 103-180-1011: Rte", Generate());

            // Without an RTE module, the generator is expected to report 1009 and leave no
            // TestPoints context.
            Assert.Contains("Information DapPlugin 103-180-1009:", Generate(null, iohw));
            Assert.DoesNotContain(dap.DapContext, context => context.DapContextKind == EnumDapContextKind.TestPoints);

            Generate();
            // Disabling intervention on an already generated module is expected to remove
            // TestPoints without the 1009 message.
            rte.RteIntervention.RteInterventionEnabled = false;
            string messages = Generate();
            Assert.DoesNotContain(dap.DapContext, context => context.DapContextKind == EnumDapContextKind.TestPoints);
            Assert.DoesNotContain("1009", messages);
        }

        [Fact]
        public void TheFirstOfTwoContextsOfAKindIsReused()
        {
            // With two existing contexts of the same kind, the test expects warning 1007 naming
            // the kind and the first context, and the groups placed under First.
            dap.DapContext.AddNew("First").DapContextKind = EnumDapContextKind.IoPoints;
            dap.DapContext.AddNew("Second").DapContextKind = EnumDapContextKind.IoPoints;
            string messages = Generate();
            Assert.Contains("Warning DapPlugin 103-180-1007: IoPoints, First", messages);
            Assert.NotNull(Signal("/Dap/First/Fast/Fast_Read/VehicleSpeed"));
        }

        [Fact]
        public void InitValueTexts()
        {
            // The constructor takes dap, rte, configuration, iohw, which is not the argument order
            // of GenerateDapConfig.
            var generator = new DapGenerator(dap, rte, configuration, iohw);
            var culture = CultureInfo.CurrentCulture;
            // The current culture uses a comma as decimal separator. The expected "1,2.5" keeps
            // the point in 2.5, so the numbers must be formatted without the current culture,
            // joined by "," alone.
            CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "," } };
            try
            {
                Assert.Equal("1,2.5", generator.InitValueText(new[] { 1, 2.5 }));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // Null numbers are expected to give an empty string.
            Assert.Equal(string.Empty, generator.InitValueText((double[])null));

            var array = new ArrayConstantValue();
            array.Portions.Add(new ArrayConstantPortion { PortionValue = new ConstantValue { ValueAsString = "1" } });
            // A null portion and a portion without a value are expected to be skipped, which
            // leaves "1, 2".
            array.Portions.Add(null);
            array.Portions.Add(new ArrayConstantPortion());
            array.Portions.Add(new ArrayConstantPortion { PortionValue = new ConstantValue { ValueAsString = "2" } });
            Assert.Equal("1, 2", generator.InitValueText(array));
            // A complex constant is expected to show its Name, while a plain constant shows its
            // value text, not its name.
            Assert.Equal("StatusInit", generator.InitValueText(new ComplexConstantValue { Name = "StatusInit", ValueAsString = "{}" }));
            Assert.Equal("7", generator.InitValueText(new ConstantValue { Name = "Seven", ValueAsString = "7" }));
        }

        [Fact]
        public void GenerateDapConfigReturnsTheModulesPassedIn()
        {
            // With no RTE module, the return value holds dap and iohw, in that order.
            Assert.Equal(new IModule[] { dap, iohw }, DapGenerator.GenerateDapConfig(configuration, dap, null, iohw));
        }
    }
}
