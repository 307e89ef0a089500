// Stand-in for the host's message list (namespace torneTec.SystemDesk.Core), which cannot be had
// here: a submitted message is written as one line to standard output.
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Core
{
    public enum Severity
    {
        Error,
        Warning,
        Information,
    }

    public enum DialogFormat
    {
        CurlyPropertyNameOnly,
    }

    /// <summary>A message of a plug-in, identified by module name, module numbers and code.</summary>
    public class RawMessage
    {
        private readonly List<object> parameters = new List<object>();

        public RawMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }

        public void AddParameter(params object[] values)
        {
            parameters.AddRange(values);
        }

        /// <summary>Writes the message: severity, module name, the three numbers and the parameters.</summary>
        public void Submit()
        {
            Console.WriteLine("{0} {1} {2}-{3}-{4}: {5}", Severity, ModuleName, MainModuleNumber, SubModuleNumber, MessageCode, string.Join(", ", parameters));
        }
    }
}
