/*
 * Runs an external program with a hidden window and redirected streams, waiting up to ten seconds
 * for it to exit. Execute returns the captured standard output and turns any exception into the
 * text "Exception". ExecuteForReturnCode returns the exit code and lets exceptions escape to the
 * caller.
 */
using System;
using System.Diagnostics;
using IISSwitcher.Model;

namespace IISConfigTool
{
    class ProcessWrapper
    {
        private static Logger logger = Logger.Instance;

        /// <summary>
        /// UseShellExecute must be false for stream redirection to be allowed; the process is only
        /// configured here, and callers start it themselves.
        /// </summary>
        private static Process CreateProc(string command, string args)
        {
            var proc = new Process();
            var startInfo = new ProcessStartInfo
            {
                FileName = command,
                Arguments = args,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            proc.StartInfo = startInfo;
            return proc;
        }

        /// <summary>
        /// The quiet flag hides only the two debug lines; the error line in the catch is always
        /// logged. Callers search the result with Contains, so the "Exception" text fails to match
        /// a pool or site name.
        /// </summary>
        public static string Execute(string command, string args, bool quiet = false)
        {
            try
            {
                if (!quiet) logger.Debug("Executing process: " + command + " " + args);
                var proc = CreateProc(command, args);
                proc.Start();
                proc.WaitForExit(10000);
                var output = proc.StandardOutput.ReadToEnd();
                if (!quiet) logger.Debug("Process result: " + output);

                return output;
            }
            catch (Exception e)
            {
                logger.Debug("Process execution error: " + e.Message);
                return "Exception";
            }
        }

        public static int ExecuteForReturnCode(string command, string args, bool quiet = false)
        {
            if (!quiet) logger.Debug("Executing process: " + command + " " + args);
            var proc = CreateProc(command, args);
            proc.Start();

            proc.WaitForExit(10000);

            if (!quiet) logger.Debug("Return code: " + proc.ExitCode);

            return proc.ExitCode;
        }
    }
}
