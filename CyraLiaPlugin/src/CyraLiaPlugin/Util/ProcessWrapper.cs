/*
 * Runs a command-line process with redirected output and no window, then either returns its
 * standard output as text or returns its exit code. Both paths build the process through
 * CreateProc and allow ten seconds before killing it.
 */
using log4net;
using System;
using System.Diagnostics;

namespace CyraLiaPlugin.Util
{
    class ProcessWrapper
    {
        private readonly ILog _logger;

        public ProcessWrapper(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// UseShellExecute must be false for stream redirection; nothing is ever written to the
        /// redirected input.
        /// </summary>
        private static Process CreateProc(string command, string args)
        {
            var proc = new Process();
            var procStartInfo = new ProcessStartInfo
                {
                    FileName = command,
                    Arguments = args,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

            proc.StartInfo = procStartInfo;
            return proc;
        }

        public string Execute(string command, string args)
        {
            try
            {
                _logger.Debug(String.Format("Executing process: {0} {1}", command, args));
                var proc = CreateProc(command, args);
                proc.Start();
                // Reading starts before the wait, so a child that fills the output pipe can't
                // stall until the timeout.
                var readTask = proc.StandardOutput.ReadToEndAsync();
                if (!proc.WaitForExit(10000))
                {
                    proc.Kill();
                }
                // Result blocks until the output stream closes; after a kill it holds whatever was
                // written so far.
                var result = readTask.Result;
                _logger.Debug("Process result: "+result);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Debug(String.Format("Process execution error: {0}", ex.Message));
                // Failure is signalled by the literal string Exception instead of a throw.
                return "Exception";
            }
        }

        public int ExecuteForReturnCode(string command, string args, bool quiet = false)
        {
            _logger.Debug(String.Format("Executing process: {0} {1}", command, args));
            var proc = CreateProc(command, args);
            proc.Start();
            // The output is drained and discarded only to keep the child from blocking on a full
            // pipe. Errors in this method are not caught and reach the caller.
            proc.StandardOutput.ReadToEndAsync();
            if (!proc.WaitForExit(10000))
            {
                proc.Kill();
                // A second, unbounded wait lets the killed process finish so that ExitCode can be
                // read.
                proc.WaitForExit();
            }
            _logger.Debug("Return code: " + proc.ExitCode);

            return proc.ExitCode;
        }
    }
}
