/*
 * Reference-counts requests to show a gem reward: the first Show(true, ...) activates the object,
 * and the last matching Show(false, ...) deactivates it. While enabled, it listens for video
 * completion and bounces the gem if the newest open request allowed it.
 */
using System;
using NorvizoMiniProject.BackEnd;
using UnityEngine;
using Random = UnityEngine.Random;

public class ELVOVEXGemReward : MonoBehaviour
{
    [SerializeField] private RectTransform rectGem;
    private int showCounter;
    public bool IsShowBounce = true;

    /// <summary>
    /// Holds one bounce flag per open show request, newest last, so the newest flag sits at index
    /// showCounter - 1.
    /// </summary>
    private System.Collections.Generic.List<bool> listUseBounce = new System.Collections.Generic.List<bool>();

    private void OnEnable()
    {
        ELVOVEXVideoListener.OnVideoComplete += BounceGemReward;
    }

    private void OnDisable()
    {
        ELVOVEXVideoListener.OnVideoComplete -= BounceGemReward;
    }

    public void Show(bool isShow, bool enableBounce)
    {
        if (isShow == true)
        {
            if (showCounter <= 0)
                gameObject.SetActive(true);

            showCounter++;

            listUseBounce.Add(enableBounce);
        }
        else
        {
            if (showCounter > 0)
            {
                listUseBounce.RemoveAt(showCounter - 1);

                showCounter--;
                if (showCounter <= 0)
                    gameObject.SetActive(false);
            }
        }
    }

    public void BounceGemReward()
    {
        if (listUseBounce.Count == 0)
            return;
        
        // For example, Show(true, true) followed by Show(true, false) suppresses bouncing until
        // the second request is hidden.
        if(listUseBounce[showCounter - 1] == false)
            return;
        
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(rectGem);
    }
}
