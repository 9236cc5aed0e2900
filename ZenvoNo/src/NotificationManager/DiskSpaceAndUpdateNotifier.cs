using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Timers;
using log4net;
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.NotificationManager
{
    /// <summary>
    /// Fetched by the PBX module so that it is created; from then on it watches the free space of
    /// the drive the program runs from.
    /// </summary>
    interface IDiskSpaceAndUpdateNotifier
    {
    }

    /// <summary>
    /// Every 10 minutes, sends a LowDiskSpace notification while the program's drive has less
    /// than 500 MB free.
    /// </summary>
    [Export(typeof(IDiskSpaceAndUpdateNotifier))]
    class DiskSpaceAndUpdateNotifier : IDiskSpaceAndUpdateNotifier
    {
        private const long MinimumFreeBytes = 500L * 1024 * 1024;

        private readonly ILog logger = LogManager.GetLogger("ZenvoNo.DiskSpaceAndUpdateNotifier");
        private readonly Timer timer;

        public DiskSpaceAndUpdateNotifier()
        {
            timer = new Timer(TimeSpan.FromMinutes(10).TotalMilliseconds);
            timer.Elapsed += (s, e) => CheckDiskSpace();
            timer.Start();
        }

        private void CheckDiskSpace()
        {
            try
            {
                var drive = new DriveInfo(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory));
                if (drive.AvailableFreeSpace >= MinimumFreeBytes)
                    return;

                ServiceLocator.GetService<INotificationManager>().SendNotification(NotificationMessageType.LowDiskSpace, drive.Name,
                    string.Format("{0} MB free.", drive.AvailableFreeSpace / (1024 * 1024)));
            }
            catch (Exception ex)
            {
                logger.WarnFormat("Disk space check failed: {0}", ex.Message);
            }
        }
    }
}
