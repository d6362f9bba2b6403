// Stand-in for the TIA Portal platform pieces that the adapter uses:
// Siemens.Automation.ComponentContracts (InternalUse) and Siemens.Automation.Diagnostics.Client (crash reports).
using System;

namespace Siemens.Automation.ComponentContracts
{
    /// <summary>
    /// Marks a type as meant for use inside TIA Portal only.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InternalUseAttribute : Attribute
    {
    }
}

namespace Siemens.Automation.Diagnostics.Client
{
    /// <summary>
    /// Reports unexpected exceptions.
    /// </summary>
    public static class DiagnosticServices
    {
        /// <summary>
        /// Writes a crash report, the exception with its stack, to standard error.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void GenerateCrashReport(Exception exception)
        {
            Console.Error.WriteLine("Crash report: " + exception);
        }
    }
}
