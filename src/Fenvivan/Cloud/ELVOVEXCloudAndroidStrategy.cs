/*
 * Handles Android cloud saves through Prime31's Play Game Services plugin, storing the game data
 * in snapshots as BinaryFormatter bytes. The constructor subscribes to GPGManager's authentication
 * and snapshot events, and the handlers report results through the callbacks on
 * _cloudAwareDelegate. A pull requests a snapshot load and starts a PullService timer. Whichever
 * comes first, the load result or the time-out, clears isPullingData, and the pull then ignores
 * the other. A loaded snapshot is deserialized into _cloudData and passed to the conflict
 * resolver, so SetConflictResolverStrategy must be called before a pull.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Prime31;
using UnityEngine;

namespace Fenvivan.Cloud
{
    public class ELVOVEXCloudAndroidStrategy : SMPICloudAwareStrategy
    {
        public const string CLOUD_DESCRIPTION = "GameData";
        public SMPIConflictResolverStrategy _conflictResolverStrategy;
		public object _cloudData;
        bool isPullingData;//check stop download file when have no network connection
        // The running pull's time-out, stopped when that pull ends so it cannot end a later one.
        ELVOVEXCloudAndroidPullService _pullingService;

        public SMPICloudAwareDelegate _cloudAwareDelegate = new SMPICloudAwareDelegate();

        public string _content = string.Empty;


        public ELVOVEXCloudAndroidStrategy()
        {
            InitiailizeDelegate();
        }


        public void Authenticate()
        {
            PlayGameServices.authenticate();
        }

        public void PullFileFromCloud(string fileName)
        {
            // While a load is pending, a further call starts neither a second load nor a second
            // timer.
            if(!isPullingData){
                isPullingData = true;
                PlayGameServices.loadSnapshot(fileName);
                // The load handlers and the time-out both destroy this timer object, whichever of
                // them ends the pull.
                _pullingService = new GameObject("PullService").AddComponent<ELVOVEXCloudAndroidPullService>();
                _pullingService.StartCheckLimitTimeOut(OnPullingTimeOut);
            }
        }

        /// <summary>
        /// FindConflict's result is not used. Unless ELVOVEXGameData reports a cloud time-out, the
        /// cloud data is applied, so this path never shows the conflict dialog.
        /// </summary>
        public void DetectAndResolveConflictIfNecessary()
        {
            _conflictResolverStrategy.FindConflict(_cloudData);
            if(!ELVOVEXGameData.Instance.isIcloud_Time_out){
                ResolveTakeCloudData();
            }
        }

        public void PushFileToCloud(string fileName, System.Object cloudData)
        {
            try{
                var arrByteData = GetArrayBytesFromTemplateData(cloudData);
                // A null cloudData becomes null bytes. Any exception is logged and swallowed, and
                // the later save result only reaches the logging handlers.
                PlayGameServices.saveSnapshot(fileName, true, arrByteData, CLOUD_DESCRIPTION, GPGSnapshotConflictPolicy.MostRecentlyModified);

            }catch (Exception e){
                Debug.LogWarning(e);
            }
        }

        public void ShowDataConflictDialog(){
            // The dialog receives both resolvers, so the player's choice runs ResolveTakeCloudData
            // or ResolveTakeLocalData.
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
		
        void InitiailizeDelegate()
        {
            // These are static events, and nothing here unsubscribes, so every constructed
            // instance handles every plugin event.
            GPGManager.authenticationSucceededEvent += OnAuthenticateSuccess;
            GPGManager.authenticationFailedEvent += OnAuthenticateFailed;

            GPGManager.loadSnapshotSucceededEvent += OnLoadSnapShotSuccess;
            GPGManager.loadSnapshotFailedEvent += OnLoadSnapShotFailed;

            GPGManager.saveSnapshotSucceededEvent += OnSaveSnapShotSuccess;
            GPGManager.saveSnapshotFailedEvent += OnSaveSnapShotFailed;
        }

        void OnAuthenticateSuccess(string message)
        {
            // Both authentication handlers ignore the message and pass only true or false on.
            if(_cloudAwareDelegate.DidFinishAuthenticate!=null){
                _cloudAwareDelegate.DidFinishAuthenticate(true);
            }
        }

        void OnAuthenticateFailed(string message)
        {
            if(_cloudAwareDelegate.DidFinishAuthenticate!=null){
                _cloudAwareDelegate.DidFinishAuthenticate(false);
            }
        }

        void OnLoadSnapShotSuccess(GPGSnapshot snapShot)
        {
			// Only the first outcome of a pull is handled. A load event that arrives after a
			// time-out, or with no pull running, only reaches the log line below.
			if(isPullingData){
				isPullingData = false;
				UnityEngine.Object.Destroy(_pullingService.gameObject);

				// A missing or empty snapshot is not treated as an error: the pull reports success
				// with null data and skips conflict resolution.
				if(snapShot!=null && snapShot.snapshotData!=null && snapShot.snapshotData.Length>0){
					try{
						_cloudData = GetTemplateDataFromArrayBytes(snapShot.snapshotData);
					}catch (Exception e){
						// A corrupt or foreign snapshot ends the pull as failed; local data stays.
						Debug.LogWarning(e);
						_cloudData = null;
						if (_cloudAwareDelegate.DidFinishDownloadFile != null) {
							_cloudAwareDelegate.DidFinishDownloadFile(false, null);
						}
						return;
					}
					// Conflict resolution runs before DidFinishDownloadFile fires, so listeners
					// see the data after it has been resolved.
					DetectAndResolveConflictIfNecessary();
				}else{
					_cloudData = null;
				}

	            if (_cloudAwareDelegate.DidFinishDownloadFile != null) {
	                _cloudAwareDelegate.DidFinishDownloadFile(true, _cloudData);
	            }
			}

            // The snapshot is decoded again and written as JSON for the log. Null bytes decode to
            // null.
            Debug.Log("Load snap shot success : " + JsonConvert.SerializeObject(GetTemplateDataFromArrayBytes(snapShot != null ? snapShot.snapshotData : null)));
        }

        void OnLoadSnapShotFailed(string textMessage)
        {
			if(isPullingData){
				isPullingData = false;
				UnityEngine.Object.Destroy(_pullingService.gameObject);
	            if (_cloudAwareDelegate.DidFinishDownloadFile != null) {
	                _cloudAwareDelegate.DidFinishDownloadFile(false, null);
	            }
			}
            Debug.Log("Load snap shot failed : " + textMessage);
        }

        void OnPullingTimeOut(){
			if(isPullingData){
				// The time-out reuses the failure path, so listeners get
				// DidFinishDownloadFile(false, null) first and then PullingTimeOut. PullingTimeOut
				// still runs because the isPullingData check has already passed.
				OnLoadSnapShotFailed("Time out");
	            if (_cloudAwareDelegate.PullingTimeOut != null) {
	                _cloudAwareDelegate.PullingTimeOut();
	            }
			}
        }

        void OnSaveSnapShotSuccess()
        {
            Debug.Log("OnSaveSnapShotSuccess");
        }

        void OnSaveSnapShotFailed(string message)
        {
            Debug.Log("OnSaveSnapShotFailed : " + message);
        }

        bool IsFileDownlaoded(string file_name)
        {
            if (!string.IsNullOrEmpty(_content)) return true;
            return false;
        }

        void ResolveTakeCloudData()
        {
			// This uses whatever the last pull left in _cloudData, which may be null.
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

        #region private helper methods
        /// <summary>
        /// Null or empty input returns null instead of throwing.
        /// </summary>
        object GetTemplateDataFromArrayBytes(byte[] arrBytes)
        {
            if (arrBytes == null || arrBytes.Length == 0) return null;

            using (var memStream = new MemoryStream())
            {
                var binForm = new BinaryFormatter();
                memStream.Write(arrBytes, 0, arrBytes.Length);
                // The stream is rewound after writing. Without this, Deserialize would start
                // reading at the end of the data.
                memStream.Seek(0, SeekOrigin.Begin);
                return binForm.Deserialize(memStream);
            }
        }

        /// <summary>
        /// This is the inverse of GetTemplateDataFromArrayBytes. The object graph must be
        /// serializable by BinaryFormatter, or Serialize throws.
        /// </summary>
        byte[] GetArrayBytesFromTemplateData(System.Object obj)
        {
            if (obj == null) return null;

            var binForm = new BinaryFormatter();
            using (var memStream = new MemoryStream())
            {
                binForm.Serialize(memStream, obj);
                return memStream.ToArray();
            }
        }
        #endregion
    }
}
