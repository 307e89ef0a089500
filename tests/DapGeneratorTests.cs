using System;
using System.Collections.Generic;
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
    public class DapGeneratorTests
    {
        private readonly ModuleConfiguration configuration;
        private readonly IDap dap;
        private readonly IRte rte;
        private readonly IIoHwAb iohw;

        public DapGeneratorTests()
        {
            (configuration, dap, rte, iohw) = DapExample.Program.Build();
        }

        /// <summary>Runs the generator as the host does and returns the messages it submitted.</summary>
        private string Generate(IRte rteModule, IIoHwAb iohwModule)
        {
            var messages = new StringWriter();
            var console = Console.Out;
            Console.SetOut(messages);
            try
            {
                DapGenerator.GenerateDapConfig(configuration, dap, rteModule, iohwModule);
            }
            finally
            {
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
            return (IDapSignal)dap.GetReferenceTarget(path);
        }

        private ISenderReceiver Port(string name)
        {
            return iohw.IoHwAbSignal.SenderReceiver.GetContainerByName(name);
        }

        [Fact]
        public void SenderReceiverSignalsBecomeIoPoints()
        {
            string messages = Generate();

            var fast = (IDapGroup)dap.GetReferenceTarget("/Dap/IoPoints/Fast");
            Assert.Equal(("Dap_Entry_Fast", "Dap_Exit_Fast", "/Os/Task_10ms"), (fast.DapEntryFunctionName, fast.DapExitFunctionName, fast.DapOsTaskRef));
            var speed = Signal("/Dap/IoPoints/Fast/Fast_Read/VehicleSpeed");
            Assert.Equal(("Dap_Read_VehicleSpeed", EnumDapAccessMethod.ReadByReference, EnumDapBaseType.float64, (long?)null, "km/h", "0"),
                (speed.DapAccessFunctionName, speed.DapAccessMethod, speed.DapBaseType, speed.DapArraySize, speed.DapUnit, speed.DapInitValue));
            var lamps = Signal("/Dap/IoPoints/Slow/Slow_Write/Lamps");
            Assert.Equal(("Dap_Write_Lamps", EnumDapAccessMethod.WriteByReference, EnumDapBaseType.uint16, (long?)4, (string)null, "1, 0, 0, 1"),
                (lamps.DapAccessFunctionName, lamps.DapAccessMethod, lamps.DapBaseType, lamps.DapArraySize, lamps.DapUnit, lamps.DapInitValue));
            Assert.Equal("Generated for /IoHwAbComponent/Lamps", lamps.Description);
            Assert.Equal("/Dap/IoPoints/Slow/Slow_Write/Lamps", Port("Lamps").SignalPort);
            Assert.Contains("103-180-1011: IoHwAb", messages);
        }
    }
}
