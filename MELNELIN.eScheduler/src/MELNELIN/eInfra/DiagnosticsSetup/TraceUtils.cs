using System.Diagnostics;

namespace MELNELIN.eInfra.DiagnosticsSetup
{
    /// <summary>
    /// Marks in the trace where a method is entered and left.
    /// </summary>
    public static class TraceUtils
    {
        public static void TraceMethodEntry(string methodName)
        {
            Trace.WriteLine("Enter " + methodName);
        }

        public static void TraceMethodExit(string methodName)
        {
            Trace.WriteLine("Exit " + methodName);
        }

        public static void TraceClassExit(string className)
        {
            Trace.WriteLine("Exit class " + className);
        }
    }
}
