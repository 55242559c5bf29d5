/*
 * Base for animated menu panels. When enabled, it marks a dialog as shown on LevelManager if one
 * exists and finds the AnimationManager on its parent when none was assigned. It then logs an
 * event through _flurryService, chosen by that manager's object name. Subclasses call MoveTo or
 * MoveFromUP to tween a panel into place, and animationAction decides whether MoveTo tweens at
 * all.
 */
using UnityEngine;
using System;

public class ELVOVEXAnimatoinBase : MonoBehaviour
{
    public AnimationManager animationManager;

    /// <summary>
    /// Only NONE changes behavior here; MoveTo treats the four direction values alike.
    /// </summary>
    public AnimationAction animationAction;
    public enum AnimationAction{
        NONE,
        MOVE_FROM_UP,
        MOVE_FOROM_DOWN,
        MOVE_FROM_LEFT,
        MOVE_FROM_RIGTH,
    }

    protected virtual void OnEnable ()
    {
        if (LevelManager.Instance != null) {
            // Set on every enable, and this class's empty OnDisable never clears it.
            LevelManager.Instance._isDialogShow = true;
        }
        if (animationManager == null) {
            // The lookup runs only when the field is unset, so a manager assigned in the inspector
            // wins over the parent's.
            animationManager = transform.parent.GetComponent<AnimationManager>();
        }
        // Matching is on the manager GameObject's name, so renaming that object in a scene stops
        // its event. BoostInfo and BoostShop log the same event text, and names without a case log
        // nothing.
        switch (animationManager.name) {
        case "MenuPlay":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Play");
            break;
        case "MenuComplete":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Complete");
            break;
        case "MenuPause":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Pause");
            break;
        case "MenuFailed":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Failed");
            break;
        case "PreFailed":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu PreFailed");
            break;
        case "BoostShop":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Boost Shop");
            break;
        case "LiveShop":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Live Shop");
            break;
        case "GemsShop":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Gems Shop");
            break;
        case "BoostInfo":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Boost Shop");
            break;
        case "Settings":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Setting");
            break;
        case "Reward":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Reward");
            break;
        case "Tutorial":
            ELVOVEXGameSystem.Instance._flurryService.LogEvent("Menu Tutorial");
            break;
        }
    }

    protected virtual void OnDisable ()
    {

    }

    protected void MoveTo(RectTransform target ,Vector3 positoin,float time,LeanTweenType leanTweenType_,Action oncomplete=null)
    {
        // With NONE the callback runs before MoveTo returns. With an action set and a null target,
        // neither the tween nor the callback runs.
        if (animationAction != AnimationAction.NONE && target != null) {
            LeanTween.move(target, positoin, time)
                .setEase(leanTweenType_)
                .setOnComplete(()=>{
                    if(oncomplete != null)
                    {
                        oncomplete();
                    }
                });                
        }else if (animationAction == AnimationAction.NONE) {
            if(oncomplete != null)
            {
                oncomplete();
            }
        }

    }

    protected void MoveFromUP(GameObject target ,Vector3 positoin,float time,LeanTweenType leanTweenType_,Action oncomplete=null)
    {
        // Tweens whatever animationAction holds, and calls animationManager.OnFinished before the
        // caller's callback, so the manager hears of completion first.
        LeanTween.move(target, positoin, time)
            .setEase(leanTweenType_)
            .setOnComplete(()=>{
                animationManager.OnFinished();
                if(oncomplete != null)
                {
                    oncomplete();
                }
            });                
        
    }


}
