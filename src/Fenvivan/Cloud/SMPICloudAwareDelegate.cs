using System;

namespace Fenvivan.Cloud
{
    /// <summary>
    /// The actions a cloud strategy raises; each is called only when it is not null.
    /// </summary>
    public class SMPICloudAwareDelegate
    {
        public Action<bool> DidFinishAuthenticate;
        public Action<bool, object> DidFinishDownloadFile;
        public Action PullingTimeOut;
        public Action DetectConflictAndResolvedByTakingCloudData;
        public Action DetectConflictAndResolvedByTakingLocalData;
    }
}
