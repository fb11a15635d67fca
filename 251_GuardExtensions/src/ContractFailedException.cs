/*
 * Builds the message for a failed guard check: the quoted parameter name, or "The parameter" when
 * none is given, followed by the failure text. When a debugger is attached, it appends up to five
 * stack frames. Leading frames from the executing assembly are skipped, so the list starts at the
 * first outside caller. Each frame is shown as its type and method signature, with fallback text
 * when those details can't be read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Reflection;

namespace GuardExtensions
{
    public class ContractFailedException : Exception
    {
        private const string CANNOT_GET_FRAME_MESSAGE = "Cannot get the frame message. {0}";
        private const int OUTPUT_FRAME_COUNT = 5;

        public ContractFailedException(string message) : base(CreateMessage(null, message))
        {
        }

        public ContractFailedException(string paramName, string message) : base(CreateMessage(paramName, message))
        {
        }

        private static string CreateMessage(string paramName, string message)
        {
            // Example: paramName "count" with message "is null" gives "\"count\" is null"; a null
            // paramName gives "The parameter is null".
            var sb = new StringBuilder(paramName != null ? string.Format("\"{0}\"", paramName) : "The parameter").Append(" ").Append(message);
            if (Debugger.IsAttached)
            {
                TraceCallStack(sb);
            }
            return sb.ToString();
        }

        private static void TraceCallStack(StringBuilder sb)
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();

            // SkipWhile drops only the leading run of frames from this assembly; frames from it
            // that appear after the first outside frame are kept and counted toward the five.
            var frames = (new StackTrace()).GetFrames()?.SkipWhile(st => st.GetMethod().Module.Assembly == currentAssembly).Take(OUTPUT_FRAME_COUNT).ToList();
            if (frames?.Count > 0)
            {
                sb.Append(":").AppendLine()
                  .Append(string.Join(Environment.NewLine, frames.Select(GetFrameMessage)));
            }
        }

        private static string GetFrameMessage(StackFrame frame)
        {
            if (frame == null)
            {
                return string.Format(CANNOT_GET_FRAME_MESSAGE, @"The ""frame"" variable is null.");
            }

            try
            {
                var method = frame.GetMethod();
                if (method == null)
                {
                    return string.Format(CANNOT_GET_FRAME_MESSAGE, "Current method is null");
                }

                var type = method.DeclaringType;
                // Produces text such as "Namespace.Type :: Void Method(Int32)".
                return type != null ? string.Format(@"{0} :: {1}", type.FullName, method.ToString()) : string.Format(CANNOT_GET_FRAME_MESSAGE, "DeclaringType of method is null.");
            }
            catch
            {
                // Any exception while reading frame details is turned into this fixed text, so
                // building the exception message never throws because of the trace.
                return "Cannot get the frame message.";
            }
        }
    }
}
