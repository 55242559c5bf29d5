/*
 * Declares the cloud-save contract shared by the Android and iOS strategies: authentication, pull
 * and push by file name, pluggable conflict resolution, and result callbacks exposed through
 * GetAwareDelegate.
 */
using System;

namespace Fenvivan.Cloud
{
    public interface SMPICloudAwareStrategy
    {
        void Authenticate();

        void PullFileFromCloud(string fileName);

        void DetectAndResolveConflictIfNecessary();

        void PushFileToCloud(string fileName, System.Object cloudData);

        void ShowDataConflictDialog();

        void SetConflictResolverStrategy(SMPIConflictResolverStrategy conflictStrategy);

        SMPICloudAwareDelegate GetAwareDelegate();
    }
		
}
