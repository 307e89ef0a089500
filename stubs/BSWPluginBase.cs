// Stand-in for the host's plug-in base library (torneTec.SystemDesk.Libraries.BSWPluginBase) and
// its automation facade (torneTec.SystemDesk.Components.AutomationFacade), which cannot be had
// here: message links and the automation objects of a module configuration.
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;

namespace torneTec.SystemDesk.Components.AutomationFacade
{
    /// <summary>The automation object of a module configuration.</summary>
    public class ModuleConfigurationAutomation
    {
        public ModuleConfigurationAutomation(IModuleConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IModuleConfiguration Configuration { get; }
    }
}

namespace torneTec.SystemDesk.Libraries.BSWPluginBase
{
    public static class MessageLinkHelper
    {
        /// <summary>A link text to the container, naming its qualified name.</summary>
        public static string GenerateMessageLink(IModuleContainer container)
        {
            return "<link:" + ((ContainerBase)container).GetQualifiedName(false) + ">";
        }
    }
}

namespace torneTec.SystemDesk.Libraries.BSWPluginBase.Automation
{
    public static class AutomationHelper
    {
        /// <summary>The automation objects that a plug-in works through.</summary>
        public class AutomationObjects
        {
            public AutomationObjects(ModuleConfigurationAutomation configuration)
            {
                Configuration = configuration;
            }

            public ModuleConfigurationAutomation Configuration { get; }
        }

        public static AutomationObjects InitializeAutomationVars(IModuleConfiguration moduleConfig)
        {
            return new AutomationObjects(new ModuleConfigurationAutomation(moduleConfig));
        }
    }
}
