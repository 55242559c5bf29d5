/*
 * Runs a settings button that switches between Facebook login and logout labels, with isConnected
 * tracking which label is shown. OnEnable picks the label from internet reachability and the
 * service's login state, then subscribes to the game system's login and logout events until
 * disabled. A press starts login when no user is logged in. Otherwise it shows the no-internet
 * dialog when offline, logs out when isConnected is true, or only restores the logout label.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
public class ELVOVEXFacebookLogout : MonoBehaviour
{

    [SerializeField]
    private RectTransform panel_logout_from_facebook;

    [SerializeField]
    private Text _text_button_logout;

    private ELVOVEXGameLanguage gameLanguage;
    public bool isConnected = false;

    private void Start()
    {
        gameLanguage = ELVOVEXGameData.Instance.gameLanguage;
    }
    void OnEnable()
    {
        panel_logout_from_facebook.gameObject.SetActive(true);

        // Being offline takes precedence: a logged-in user still sees the login label and
        // isConnected is false.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_login;
            isConnected = false;
        }
        else if (ELVOVEXGameSystem.Instance.facebookService.IsUserLogin())
        {
            _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_logout;
            isConnected = true;
        }
        else
        {
            _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_login;
            isConnected = false;
        }

        ELVOVEXGameSystem.OnLogoutComplete += LogoutCompleted;
        ELVOVEXGameSystem.OnLoginComplete += LoginCompletedCallBack;
    }

    void OnDisable()
    {
        ELVOVEXGameSystem.OnLogoutComplete -= LogoutCompleted;
        ELVOVEXGameSystem.OnLoginComplete -= LoginCompletedCallBack;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Only loss of connection is handled here. Coming back online keeps the login label until
        // the panel is re-enabled or the button is pressed.
        if (focusStatus)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_login;
                isConnected = false;
            }
        }
    }
    public void LogoutFacebook(RectTransform button)
    {
        var gameSystem = ELVOVEXGameSystem.Instance;

        // The reachability and login checks run inside the animation callback, so they reflect the
        // state after the animation.
        button.AnimationBobblePlay(() =>
        {

            if (gameSystem.facebookService.IsUserLogin())
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ELVOVEXGameSystem.Instance._navigator.ShowDialogNoInternet();
                }
                else if (isConnected)
                {
                    gameSystem.LogoutFacebook();
                }
                else
                {
                    _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_logout;
                    isConnected = true;
                }

            }
            else
            {
              
                gameSystem.LoginFacebook();
            }
        });
    }

    private void LogoutCompleted()
    {
        _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_login;
        isConnected = false;
    }

    private void LoginCompletedCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            _text_button_logout.text = ELVOVEXGameData.Instance.gameLanguage.setting_logout;
            isConnected = true;
        }
        else
        {
            LoginFailCallBack();
            isConnected = false;
        }
    }

    private void LoginFailCallBack()
    {
    }
}
