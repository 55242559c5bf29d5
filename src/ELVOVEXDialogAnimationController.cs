/*
 * Slides a dialog panel in from one side when it is enabled and out when it is closed, choosing
 * what else happens by the name of its parent object. On enable it pauses the level for the pause
 * and video parents, and for the boost shop while in the playground. After the slide-in it calls
 * animationManager.SetNavigator; for the complete, failed and pre-play parents it also sets level
 * flags and calls animationManager.OnFinished. On disable it lifts the pause for the video and
 * boost-shop cases unless the application is quitting. Closing moves the panel past its entry side
 * and then deactivates the parent.
 */
using System;
using UnityEngine;

//dialog animation controller
public class ELVOVEXDialogAnimationController : ELVOVEXAnimatoinBase
{
    /// <summary>
    /// Set by OnApplicationQuit so that OnDisable leaves the pause flag alone during shutdown.
    /// </summary>
    private bool isQuit;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Behaviour is keyed on the parent's name, so renaming a parent in the scene changes which
        // branch runs.
        if (transform.parent.name == "MenuPause")
        {
            LevelManager.THIS._isPause = true;
        }else if(transform.parent.name== "PlayVideo")
        {
            LevelManager.THIS._isPause = true;
        }
        else if(transform.parent.name== "BoostShop")
        {
            // OnDisable repeats this check before unpausing, so the playground state must not
            // change while the shop is open, or the pause flag is not restored.
            if (ELVOVEXGameSystem.Instance._navigator.IsPlayGroundState)
                LevelManager.THIS._isPause = true;
        }
        // Runs after the slide-in finishes; for an animationAction outside the four cases,
        // ShowDialog neither moves the panel nor calls this callback.
        ShowDialog(() => {
            animationManager.SetNavigator();

            if (transform.parent.name == "MenuComplete")
            {
                ELVOVEXGameData.Instance.IslastLevel = false;
                LevelManager.Instance._isNext = true;
                animationManager.OnFinished();
            }
            else if (transform.parent.name == "MenuFailed")
            {
                LevelManager.THIS._isLoseGame = true;
                animationManager.OnFinished();
            }
            else if (transform.parent.name == "PrePlay")
            {
                // The pre-play dialog stays up 1.2 s past the slide-in before OnFinished.
                ELVOVEXGameSystem.Instance.WaittingForAction(1.2f, () =>
                {
                    animationManager.OnFinished();
                });
            }else if(transform.parent.name == "GemsShop")
            {
              
            }
        });
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (isQuit)
            return;

        if(transform.parent.name =="PlayVideo")
        {
            LevelManager.THIS._isPause = false;
        }
        else if(transform.parent.name== "BoostShop")
        {
            if(ELVOVEXGameSystem.Instance._navigator.IsPlayGroundState)
                LevelManager.THIS._isPause = false;
        }
    }

    private void OnApplicationQuit()
    {
        isQuit = true;
    }

    /// <summary>
    /// Plays the press animation on the button, then closes with no callback and clears the
    /// navigator's back dialog.
    /// </summary>
    public void CloseDialog(RectTransform button)
    {
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () => {

            CloseDialog(oncomplete: null);
            ELVOVEXGameSystem.Instance._navigator.ClearBackDialog();
        });
    }

    public void ShowDialog(Action oncompleted)
    {
        // Marks a dialog as open; both CloseDialog overloads reset this flag.
        LevelManager._isBack = true;
        switch (animationAction)
        {
            case AnimationAction.MOVE_FROM_UP:
                MoveFromUP(oncompleted);
                break;
            case AnimationAction.MOVE_FOROM_DOWN:
                MoveFromDown(oncompleted);
                break;
            case AnimationAction.MOVE_FROM_LEFT:
                MoveFromLeft(oncompleted);
                break;
            case AnimationAction.MOVE_FROM_RIGTH:
                MoveFromRight(oncompleted);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each MoveFrom method places the panel at an offset, here 1800 above the anchor, and tweens
    /// it to zero in 0.35 s; easeOutBack overshoots slightly before settling.
    /// </summary>
    public void MoveFromUP(Action oncompleted)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1800);

        MoveTo(gameObject.GetComponent<RectTransform>(), Vector2.zero, .35f, LeanTweenType.easeOutBack, oncompleted);
    }

    public void MoveFromDown(Action oncompleted)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1800);

        MoveTo(gameObject.GetComponent<RectTransform>(), Vector2.zero, .35f, LeanTweenType.easeOutBack, oncompleted);
    }

    public void MoveFromLeft(Action oncompleted)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1000, 0);

        MoveTo(gameObject.GetComponent<RectTransform>(), Vector2.zero, 0.35f, LeanTweenType.easeOutBack, oncompleted);
    }

    public void MoveFromRight(Action oncompleted)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        MoveTo(gameObject.GetComponent<RectTransform>(), Vector2.zero, 0.35f, LeanTweenType.easeOutBack, oncompleted);
    }

    public void CloseDialog(Action oncomplete = null)
    {
        // check level manager state 
        if (LevelManager.Instance != null)
        {
            // The flags are cleared only when a LevelManager exists; the close tween runs either
            // way.
            LevelManager.Instance._isDialogShow = false;
            LevelManager._isBack = false;
        }

        Vector3 targetPosition = TargetClosePosition();
        // The parent is deactivated after the caller's callback; with a null oncomplete, += leaves
        // just this delegate.
        oncomplete += () =>
        {
            gameObject.transform.parent.gameObject.SetActive(false);
        };
        MoveTo(gameObject.GetComponent<RectTransform>(), targetPosition, 0.3f, LeanTweenType.easeInBack, oncomplete);
    }

    //use for close back
    public void CloseDialog(GameObject _gameObject, Action oncomplete = null)
    {
        // Works like CloseDialog(Action), but moves and hides _gameObject and its parent; it
        // requires LevelManager.Instance to be set.
        LevelManager.Instance._isDialogShow = false;
        LevelManager._isBack = false;

        Vector3 targetPosition = TargetClosePosition();
        oncomplete += () =>
        {
            _gameObject.transform.parent.gameObject.SetActive(false);
        };

        MoveTo(_gameObject.GetComponent<RectTransform>(), targetPosition, 0.3f, LeanTweenType.easeInBack, oncomplete);
    }

    /// <summary>
    /// Close positions lie beyond the entry offsets, 2400 against 1800 vertically and 1500 against
    /// 1000 horizontally; for example, MOVE_FROM_LEFT enters from -1000 and leaves to -1500. An
    /// unknown action returns zero, so the panel stays centred before it is hidden.
    /// </summary>
    private Vector3 TargetClosePosition()
    {
        switch (animationAction)
        {
            case AnimationAction.MOVE_FROM_UP:
                return new Vector3(0, 2400);
            case AnimationAction.MOVE_FOROM_DOWN:
                return new Vector3(0, -2400);
            case AnimationAction.MOVE_FROM_LEFT:
                return new Vector3(-1500, 0);
            case AnimationAction.MOVE_FROM_RIGTH:
                return new Vector3(1500, 0);
            default:
                return Vector3.zero;
        }  
    }

}
