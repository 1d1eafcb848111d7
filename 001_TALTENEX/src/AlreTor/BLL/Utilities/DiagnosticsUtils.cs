/*
 * Logs the methods on the current call stack, innermost first, outside production, and keeps the
 * last chain in a static property. TraceMethodChainNames gets the frames from GetMethodBases and
 * joins their names; GetMethodName reads a single frame.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;


namespace AlreTor.BLL.Utilities
{
    public class DiagnosticsUtils
    {
        public static string LastMethodChainNames { get; private set; }

        public static void TraceMethodChainNames()
        {
            TraceMethodChainNames("");
        }

        public static void TraceMethodChainNames(string consoleLabel, bool showCallingMethod = true, string delimiter = " / ")
        {
            // Cleared first, so in production the property stays an empty string.
            LastMethodChainNames = "";

            if (Global.IsProduction)
                return;

            var methodBases = GetMethodBases(showCallingMethod);
            var traceString = consoleLabel;

            if (traceString.HasVisibleCharacters())
                traceString += ": ";

            if (methodBases.NotNullAndAny())
                methodBases.ForEach(x =>
                {
                    traceString += x.Name;
                    
                    if (x != methodBases[^1])
                        traceString += delimiter;
                });
            else
                traceString += "(Nothing)";

            LastMethodChainNames = traceString; 
            SSLogger.Log(traceString);
        }

        public static MethodBase[] GetMethodBases(bool includeCallingMethod = true)
        {
            List<MethodBase> methodBases = new List<MethodBase>();

            try
            {
                // Skipping 2 frames drops this method and the TraceMethodChainNames overload that
                // called it, so the list starts at that overload's caller. Skipping 3 drops that
                // caller too. When the parameterless overload is used, it heads the list.
                var trace = new StackTrace(includeCallingMethod ? 2 : 3, false);

                if (trace != null && trace.FrameCount > 0)
                {
                    for (int i = 0; i < trace.FrameCount; i++)
                    {
                        StackFrame frame = trace.GetFrame(i);
                        methodBases.Add(frame.GetMethod());
                    }
                }

                return methodBases.ToArray();
            }
            catch
            {
            }

            return methodBases.ToArray();
        }

        public static string GetMethodName(int stackIndex = 1, bool includePath = true)
        {
            StackTrace stackTrace = new StackTrace();
            MethodBase printMethod = stackTrace.GetFrame(stackIndex).GetMethod();
            return includePath ? string.Format("{0}.{1}", printMethod.DeclaringType.FullName, printMethod.Name) : printMethod.Name;
        }
    }
}
