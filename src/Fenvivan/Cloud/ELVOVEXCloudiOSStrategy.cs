/*
 * Provides the iOS side of the cloud strategy. The work lies in conflict handling on the public
 * _cloudData field. DetectAndResolveConflictIfNecessary logs the resolver's verdict and, unless
 * the cloud time-out flag is set, takes the cloud data. ShowDataConflictDialog lets the player
 * choose between cloud and local data instead. Each resolution calls the resolver first and then
 * the matching callback on _cloudAwareDelegate. The conflict resolver must be set through
 * SetConflictResolverStrategy before any of this runs.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

namespace Fenvivan.Cloud
{
    public class ELVOVEXCloudiOSStrategy : SMPICloudAwareStrategy
    {
        public SMPIConflictResolverStrategy _conflictResolverStrategy;
        string _currentFileName = string.Empty;

        public SMPICloudAwareDelegate _cloudAwareDelegate = new SMPICloudAwareDelegate();

        public object _cloudData;
        bool _isPullService;

        public ELVOVEXCloudiOSStrategy()
        {
        }

        public void Authenticate()
        {
        }

        public void PullFileFromCloud(string fileName)
        {
        }

        public void DetectAndResolveConflictIfNecessary()
        {
            // The verdict is only logged. As on Android, the cloud copy wins unless the time-out
            // flag is set.
            ELVOVEXCloudConstant.CloudConflictResult conflictResult = _conflictResolverStrategy.FindConflict(_cloudData);
            Debug.Log("Resolve by " + conflictResult);
            if(!ELVOVEXGameData.Instance.isIcloud_Time_out){
                ResolveTakeCloudData();
            }
        }

        public void PushFileToCloud(string fileName, System.Object cloudData)
        {
        }

        public void ShowDataConflictDialog()
        {
            ELVOVEXGameSystem.Instance._navigator.ShowDialogCloudConflict(ResolveTakeCloudData, ResolveTakeLocalData);
        }

        public void SetConflictResolverStrategy(SMPIConflictResolverStrategy conflictStrategy)
        {
            _conflictResolverStrategy = conflictStrategy;
        }

        public SMPICloudAwareDelegate GetAwareDelegate()
        {
            return _cloudAwareDelegate;
        }


        void ResolveTakeCloudData()
        {
			// This resolves with whatever was last assigned to the public _cloudData field, or
			// null if nothing was assigned.
			_conflictResolverStrategy.ResolveByTakingCloudData(_cloudData);
			
            if (_cloudAwareDelegate.DetectConflictAndResolvedByTakingCloudData != null)
            {
                _cloudAwareDelegate.DetectConflictAndResolvedByTakingCloudData();
            }
        }

        void ResolveTakeLocalData()
        {
            _conflictResolverStrategy.ResolveByTakingLocalData();
            if (_cloudAwareDelegate.DetectConflictAndResolvedByTakingLocalData != null)
            {
                _cloudAwareDelegate.DetectConflictAndResolvedByTakingLocalData();
            }
        }
    }
}
