/*
 * Holds one in-flight download's metadata and the callbacks waiting for it. Callbacks can be added
 * from other threads while the download runs, and GetCompletedActions returns a separate list for
 * the completion handler to walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.Concurrent;

namespace VeltaBex.GartaTor.ContentProvider
{
    public class PendingDownload
    {
        private ConcurrentList<Action<ContentFileMetaData>> completedActions = new ConcurrentList<Action<ContentFileMetaData>>();

        public PendingDownload(ContentFileMetaData contentFile)
        {
            ContentFile = contentFile;
        }

        public List<Action<ContentFileMetaData>> GetCompletedActions()
        {
            return completedActions.ToList();
        }

        public ContentFileMetaData ContentFile { get; private set; }

        public void AddAction(Action<ContentFileMetaData> completedAction)
        {
            completedActions.Add(completedAction);
        }
    }
}
