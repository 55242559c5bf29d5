/*
 * Counts toward a single 15-second time-out: once StartCheckLimitTimeOut stores the callback,
 * Update adds each frame's delta time and, at the limit, stops counting and calls CompletePulling.
 * The object survives scene loads, so a pending time-out still fires.
 */
using UnityEngine;
using System;

namespace Fenvivan.Cloud
{
    public class ELVOVEXCloudAndroidPullService : MonoBehaviour
    {
        const float LIMIT_SECOND_CHECKING = 15f;
		Action _onFinishTimeOut;
		float _currentSecond;
		bool _isStartCount;
        void Awake(){
            DontDestroyOnLoad(this.gameObject);
        }

		public void StartCheckLimitTimeOut(Action onFinishTimeOut){
			_onFinishTimeOut = onFinishTimeOut;
			_isStartCount = true;
		}

		void Update(){
			if(!_isStartCount){
				return;
			}

			_currentSecond += Time.deltaTime;

			if(_currentSecond >= LIMIT_SECOND_CHECKING){
				_isStartCount = false;
				CompletePulling();
			}
		}

		void CompletePulling(){
			// The game object is destroyed only after a callback has actually run.
			if(_onFinishTimeOut!=null){
				_onFinishTimeOut();
				_onFinishTimeOut = null;
				Destroy(this.gameObject);
			}
		}
    }
}
