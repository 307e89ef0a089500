/*
 * Builds the error, warning and information messages raised by the Dap plugin, each as a subclass
 * of RawMessage. Every constructor passes a fixed severity to the base, then calls its own
 * Initialize to set the shared identity (module name "DapPlugin", main module 103, sub module 180)
 * plus a message code that differs per class. Constructors with arguments add them as message
 * parameters only after Initialize has run. Callers just construct a message; all identifying
 * fields are set before the constructor returns.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities;

namespace torneTec.SystemDesk.Plugins.BasicSw.Dap.Messages
{
    public class ErrNotSelectedModule : RawMessage
    {
        public ErrNotSelectedModule()
        : base(Severity.Error)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the fields that identify this message; the code 1001 is what separates it from the
        /// other Dap plugin messages, which share the module name and both module numbers.
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1001;
            // Every message class here uses the same CurlyPropertyNameOnly dialog format, so a
            // change meant for all of them has to be made in each Initialize.
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class ErrSystemDeskApp : RawMessage
    {
        public ErrSystemDeskApp()
        : base(Severity.Error)
        {
            Initialize();
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1002;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class ErrEcuSWC : RawMessage
    {
        public ErrEcuSWC()
        : base(Severity.Error)
        {
            Initialize();
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1003;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class InfoNoIoHwAb : RawMessage
    {
        public InfoNoIoHwAb()
        : base(Severity.Information)
        {
            Initialize();
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1005;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class WarnNoTaskRef : RawMessage
    {
        public WarnNoTaskRef(string groupName, string link)
        : base(Severity.Warning)
        {
            // Initialize runs first; the group name and link are then passed together in a single
            // AddParameter call rather than as two separate parameters.
            Initialize();
            AddParameter(groupName, link);
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1006;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class WarnMultipleContexts : RawMessage
    {
        public WarnMultipleContexts(string contextType, string contextName)
        : base(Severity.Warning)
        {
            Initialize();
            // Adds contextType first and contextName second in two separate calls, unlike the
            // combined call in WarnNoTaskRef.
            AddParameter(contextType);
            AddParameter(contextName);
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1007;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class ErrCodeGeneration : RawMessage
    {
        public ErrCodeGeneration(string message)
        : base(Severity.Error)
        {
            Initialize();
            // The free-form message text becomes the only parameter of this error.
            AddParameter(message);
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1008;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class InfoNoRteModuleConfig : RawMessage
    {
        public InfoNoRteModuleConfig()
        : base(Severity.Information)
        {
            // No parameters are added, so this information message carries only its severity and
            // identity fields.
            Initialize();
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1009;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class ErrDataTypesDifferent : RawMessage
    {
        public ErrDataTypesDifferent(string testService)
        : base(Severity.Error)
        {
            Initialize();
            // testService is the only parameter of this error.
            AddParameter(testService);
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1010;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


    public class InfoGenerationDone : RawMessage
    {
        public InfoGenerationDone(string config)
        : base(Severity.Information)
        {
            Initialize();
            // config is the only parameter of this information message; its code 1011 is the
            // highest set in this file.
            AddParameter(config);
        }

        protected void Initialize()
        {
            ModuleName = "DapPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 180;
            MessageCode = 1011;
            DialogFormat = DialogFormat.CurlyPropertyNameOnly;
        }

    }


}
