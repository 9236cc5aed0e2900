/*
 * Stands in for the current SIP backup service, which may be absent. Restores made while none is
 * set are queued and replayed in order once one is set, and a backup taken with none set returns a
 * new empty SIPBackupInfo.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.SIPBackup;

namespace ZenvoNo
{
    [Export(typeof(PBXBackupService))]
    [Export(typeof(ISIPBackupService))]
    internal class PBXBackupService : ISIPBackupService
    {
        private List<SIPBackupInfo> backupInfos;
        private ISIPBackupService sipBackupService;

        public PBXBackupService()
        {
            backupInfos = new List<SIPBackupInfo>();
        }

        public void SetCurrentBackupService(ISIPBackupService sipBackupService)
        {
            this.sipBackupService = sipBackupService;

            // Setting null only detaches; queued restores stay until a real service arrives.
            if (sipBackupService != null)
            {
                foreach (SIPBackupInfo backupInfo in backupInfos)
                {
                    sipBackupService.Restore(backupInfo);
                }

                // The queue is replaced after the replay so no restore is applied twice.
                backupInfos = new List<SIPBackupInfo>();
            }
        }

        public SIPBackupInfo Backup()
        {
            if (sipBackupService == null)
                return new SIPBackupInfo();

            return sipBackupService.Backup();
        }

        public void Restore(SIPBackupInfo info)
        {
            if (sipBackupService == null)
            {
                backupInfos.Add(info);
                return;
            }

            sipBackupService.Restore(info);
        }
    }
}
