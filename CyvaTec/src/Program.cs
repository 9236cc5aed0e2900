/*
 * Entry point: with the single argument -test it runs the service in the console, starting it,
 * waiting for Enter, then stopping it; otherwise it hands the service to the Windows service
 * control manager.
 */
using System;
using System.ServiceProcess;

namespace CyvaTec
{
    static class Program
    {
        private static WindowsService service;

        static void Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "-test")
            {
                service = new WindowsService();
                service.StartService();
                Console.ReadLine();
                service.StopService();
                Console.ReadLine();
            }
            else
            {
                ServiceBase[] servicesToRun = { new WindowsService() };
                ServiceBase.Run(servicesToRun);
            }
        }
    }
}
