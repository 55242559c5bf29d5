/*
 * Tracks which screen or dialog level the game is on and routes the Escape key to the back action
 * registered for that level. Screens are set with SetGameState or SetGameStateWithCallBack.
 * SetDialogState stacks dialog levels over the current screen and saves that screen in _pauseState
 * at the first level; ClearBackDialog pops one level. Update calls BackState on Escape unless the
 * navigator is busy or back is disabled. An input blocker loaded in Awake is shown while busy, and
 * each Show method builds its dialog prefab once under the first child canvas and reactivates it
 * on later calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXNavigator : MonoBehaviour
{
 
    /// <summary>
    /// Also true while dialogs sit over the playground, because _pauseState holds the screen that
    /// the first dialog paused.
    /// </summary>
    public bool IsPlayGroundState{
        get {
           return CurrentState == GameState.PLAY_GROUND || _pauseState == GameState.PLAY_GROUND;
        }
    }
	
    public enum GameState
    {
        HOME,
        MAP,
        PLAY_GROUND,
        DIALOG,
        SUB_DIALOG,
        SUB_IN_DIALOG,
        SPLASH
    }
    public GameState CurrentState{
        get {
            return _gameState;
        }
    }
    
    /// <summary>
    /// Back actions, one per level: OnBackMainState serves the HOME, MAP and PLAY_GROUND screens,
    /// and the other three serve the dialog levels. Each is run by the matching BackFrom method.
    /// </summary>
    Action OnBackMainState;
    Action OnBackDialog;
    Action OnBackSubDialog;
    Action OnBackInSubDialog;

    bool _isBusy;
    bool _isDisableBack;
    GameObject _inputBlocker;
    GameObject _dialogQuit;
    GameObject _dialogNoInternet;
    GameObject _dialogStoreNotAvailable;
    GameObject _dialogBatch;
    GameObject _dialogCloudConflict;
    // The actions of the conflict dialog's latest showing, which its buttons run.
    Action _conflictAccept, _conflictDeny;
    /// <summary>
    /// Both start at SPLASH, which matches no case in BackState, so Escape does nothing there.
    /// SPLASH in _pauseState also marks that no screen is paused.
    /// </summary>
    GameState _gameState = GameState.SPLASH;
    GameState _pauseState = GameState.SPLASH;
    
    public void SetCamera(Camera cam)
    {
        // Expects the navigator's first child to carry the Canvas. The dialogs below are parented
        // to that same child.
        Canvas canvas = transform.GetChild(0).GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = cam;
    }

    void Awake()
    {
        // The prefab instance is parented to the navigator, then the field is switched to the
        // instance's first child, which is the object SetBusy toggles. SetBusy needs this done
        // before it is called.
        _inputBlocker = Instantiate(Resources.Load("Navigator/Navigator")) as GameObject;
        _inputBlocker.transform.SetParent(transform);
        _inputBlocker = _inputBlocker.transform.GetChild(0).gameObject;
        SetBusy(false);
    }

    public void SetGameState(GameState state)
    {
        _gameState = state;
        // A screen set from a dialog's callback ends that dialog stack and the screen it paused.
        _pauseState = GameState.SPLASH;
        SetBusy(false);
    }

    public void SetGameStateWithCallBack(GameState state, Action callback)
    {
        _gameState = state;
        _pauseState = GameState.SPLASH;
        // Replaces any earlier screen back action. SetGameState instead leaves the previous
        // OnBackMainState in place.
        OnBackMainState = callback;
        SetBusy(false);
    }

    public void SetDialogState(Action callBack)
    {
        // Example: from MAP, the first call saves MAP in _pauseState and enters DIALOG. A second
        // call goes to SUB_DIALOG. A third and any later calls stay at SUB_IN_DIALOG and each
        // replaces OnBackInSubDialog.
        if (_gameState != GameState.DIALOG && _gameState != GameState.SUB_DIALOG && _gameState != GameState.SUB_IN_DIALOG)
        {
            _pauseState = _gameState;
            _gameState = GameState.DIALOG;
            OnBackDialog = callBack;
        }
        else if (_gameState == GameState.DIALOG)
        {
            _gameState = GameState.SUB_DIALOG;
            OnBackSubDialog = callBack;
        }
        else
        {
            _gameState = GameState.SUB_IN_DIALOG;
            OnBackInSubDialog = callBack;
        }
        // Every state change clears busy, which hides the input blocker.
        SetBusy(false);
    }

    public void SetBusy(bool isBusy)
    {
        _isBusy = isBusy;
        _inputBlocker.SetActive(isBusy);
    }

    public void DisableBackState(bool isDisable)
    {
        _isDisableBack = isDisable;
    }

    /// <summary>
    /// Pops one level and leaves all back actions unchanged. Popping DIALOG restores the paused
    /// screen (MAP in the example above) and resets _pauseState. Outside the dialog levels it does
    /// nothing.
    /// </summary>
    public void ClearBackDialog()
    {
        if (_gameState == GameState.DIALOG)
        {
            _gameState = _pauseState;
            _pauseState = GameState.SPLASH;
        }
        else if (_gameState == GameState.SUB_DIALOG)
        {
            _gameState = GameState.DIALOG;
        }
        else if (_gameState == GameState.SUB_IN_DIALOG)
        {
            _gameState = GameState.SUB_DIALOG;
        }
    }

    /// <summary>
    /// BackState never changes _gameState itself; any change must come from the back action it
    /// runs. SPLASH matches no case.
    /// </summary>
    public void BackState()
    {
        switch (_gameState)
        {
            case GameState.HOME:
                BackFromHome();
                break;
            case GameState.MAP:
                BackFromMap();
                break;
            case GameState.PLAY_GROUND:
                BackFromPlayGround();
                break;
            case GameState.DIALOG:
                BackFromDialog();
                break;
            case GameState.SUB_DIALOG:
                BackFromSubDialog();
                break;
            case GameState.SUB_IN_DIALOG:
                BackFromSubInDialog();
                break;
        }
    }

    void Update()
    {
        // Escape is ignored while busy or while back is disabled. A direct call to BackState is
        // not checked against these flags.
        if (_isBusy || _isDisableBack)
            return;
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackState();
        }
    }
	
    /// <summary>
    /// Runs the screen's back action first, then shows the quit dialog.
    /// </summary>
    void BackFromHome()
    {
        OnBackCallBack();
        ShowDialogQuit();
    }

    void BackFromMap()
    {
        OnBackCallBack();
        // At MAP the action is cleared after one run, so a second Escape at MAP does nothing until
        // a new callback is set. HOME and PLAY_GROUND keep their action.
        OnBackMainState = null;
    }

    void BackFromPlayGround()
    {
        OnBackCallBack();
    }

    void BackFromDialog()
    {
        // OnBackDialog is kept after it runs. The two deeper levels clear their actions, so each
        // of those runs at most once per registration.
        if (OnBackDialog != null)
        {
            OnBackDialog();
        }
    }

    void BackFromSubDialog()
    {
        if (OnBackSubDialog != null)
        {
            OnBackSubDialog();
            OnBackSubDialog = null;
        }
    }

    void BackFromSubInDialog()
    {
        if (OnBackInSubDialog != null)
        {
            OnBackInSubDialog();
            OnBackInSubDialog = null;
        }
    }

    void OnBackCallBack()
    {
        if (OnBackMainState != null)
        {
            OnBackMainState();
        }
    }

    public void ShowDialogQuit()
    {
        // Built on the first call only; later calls reactivate the same instance. The OK listener
        // looks up the object named CanvasMenu when clicked, not when the dialog is built.
        if (_dialogQuit == null)
        {
            _dialogQuit = Instantiate(Resources.Load("PrefabDialog/Quit")) as GameObject;
            _dialogQuit.name = "Quit";
            _dialogQuit.transform.SetParent(transform.GetChild(0));
            _dialogQuit.transform.localScale = Vector3.one;
            _dialogQuit.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // The same placement steps are repeated for every dialog below: reset scale and
            // position under the canvas child.
            _dialogQuit.GetComponent<RectTransform>().sizeDelta = Vector2.one;
            var buttonOK = _dialogQuit.transform.Find("Image/Ok").GetComponent<RectTransform>();
            buttonOK.GetComponent<Button>().onClick.AddListener(()=>
            {
                GameObject.Find("CanvasMenu").GetComponent<ELVOVEXMenuControls>().DoQuit(buttonOK);
            });
        }
        _dialogQuit.SetActive(true);
    }

    public void ShowDialogNoInternet()
    {
        if (_dialogNoInternet == null)
        {
            _dialogNoInternet = Instantiate(Resources.Load("PrefabDialog/NoInternet")) as GameObject;
            _dialogNoInternet.name = "NoInternet";
            _dialogNoInternet.transform.SetParent(transform.GetChild(0));
            _dialogNoInternet.transform.localScale = Vector3.one;
            _dialogNoInternet.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _dialogNoInternet.GetComponent<RectTransform>().sizeDelta = Vector2.one;
        }
        _dialogNoInternet.SetActive(true);
    }

    public void ShowDialogStoreNotAvailable()
    {
        if (_dialogStoreNotAvailable == null)
        {
            _dialogStoreNotAvailable = Instantiate(Resources.Load("PrefabDialog/StoreNotAvailable")) as GameObject;
            _dialogStoreNotAvailable.name = "StoreNotAvailable";
            _dialogStoreNotAvailable.transform.SetParent(transform.GetChild(0));
            _dialogStoreNotAvailable.transform.localScale = Vector3.one;
            _dialogStoreNotAvailable.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _dialogStoreNotAvailable.GetComponent<RectTransform>().sizeDelta = Vector2.one;
        }
        _dialogStoreNotAvailable.SetActive(true);
    }

    public void ShowDialogBatch(string title, string detail)
    {
        if (_dialogBatch == null)
        {
            _dialogBatch = Instantiate(Resources.Load("PrefabDialog/Batch")) as GameObject;
            _dialogBatch.name = "Batch";
            _dialogBatch.transform.SetParent(transform.GetChild(0));
            _dialogBatch.transform.localScale = Vector3.one;
            _dialogBatch.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _dialogBatch.GetComponent<RectTransform>().sizeDelta = Vector2.one;
        }
        // Title and detail are written on every call, so a reused dialog shows the new text.
        _dialogBatch.transform.Find("Image/Title").GetComponent<Text>().text = title;
        _dialogBatch.transform.Find("Image/Text_Discription").GetComponent<Text>().text = detail;
        _dialogBatch.SetActive(true);
    }

    public void ShowDialogCloudConflict(Action accept, Action deny)
    {
        // Stored before the build check, so a reused dialog's buttons run these new actions and
        // not those from the first showing.
        _conflictAccept = accept;
        _conflictDeny = deny;
        if (_dialogCloudConflict == null)
        {
            _dialogCloudConflict = Instantiate(Resources.Load("PrefabDialog/CloudConflict")) as GameObject;
            _dialogCloudConflict.name = "CloudConflict";
            _dialogCloudConflict.transform.SetParent(transform.GetChild(0));
            _dialogCloudConflict.transform.localScale = Vector3.one;
            _dialogCloudConflict.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _dialogCloudConflict.GetComponent<RectTransform>().sizeDelta = Vector2.one;
            RectTransform buttonOK = _dialogCloudConflict.transform.Find("Image/Ok").GetComponent<RectTransform>();
            // These listeners are added only when the dialog is first built and run the latest
            // showing's actions. Each runs its action, pops one dialog level, then plays the close
            // animation.
            buttonOK.GetComponent<Button>().onClick.AddListener(() =>
            {
                buttonOK.AnimationBobblePlay(() => 
                {
                    _conflictAccept();
                    ClearBackDialog();
                    // Closing goes through the animation controller on the dialog's first child,
                    // after the stored action has run and the dialog level has been popped.
                    _dialogCloudConflict.transform.GetChild(0).GetComponent<ELVOVEXDialogAnimationController>().CloseDialog(oncomplete: null);
                });
            });

            RectTransform buttonCancel = _dialogCloudConflict.transform.Find("Image/Close").GetComponent<RectTransform>();
            buttonCancel.GetComponent<Button>().onClick.AddListener(() =>
            {
                buttonCancel.AnimationBobblePlay(() =>
                {
                    _conflictDeny();
                    ClearBackDialog();
                    _dialogCloudConflict.transform.GetChild(0).GetComponent<ELVOVEXDialogAnimationController>().CloseDialog(oncomplete: null);
                });
            });
        }
        _dialogCloudConflict.SetActive(true);
    }
}
