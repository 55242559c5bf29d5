/*
 * Hides the Facebook login button once a user is logged in, and sends the back button to the home
 * game state. While enabled it listens to the game system's login-complete event. A successful
 * login hides the button and a failure is only logged. Login starts from the button's bobble
 * animation callback.
 */
using UnityEngine;

public class ELVOVEXFacebookController : MonoBehaviour
{
    [SerializeField]
    private RectTransform buttonLogin;

    private void OnEnable()
    {
        // The static event is unsubscribed in OnDisable, so a disabled or destroyed controller is
        // no longer called back.
        ELVOVEXGameSystem.OnLoginComplete += LoginCompletedCallBack;
        if (ELVOVEXGameSystem.Instance.facebookService.IsUserLogin())
        {
            buttonLogin.gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
        ELVOVEXGameSystem.OnLoginComplete -= LoginCompletedCallBack;
    }

    public void LoginFB(RectTransform button)
    {
        button.AnimationBobblePlay(() => {

            // The login state is checked again inside the callback because the animation finishes
            // later than the tap.
            if (!ELVOVEXGameSystem.Instance.facebookService.IsUserLogin())
            {
                Debug.Log("login");
                ELVOVEXGameSystem.Instance.LoginFacebook();
            }
        });
    }

    private void LoginCompletedCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            buttonLogin.gameObject.SetActive(false);
        }
        else
        {
            LoginFailCallBack();
        }
    }

    private void LoginFailCallBack()
    {
        Debug.Log("login facebook fail !");
    }

    public  void BackFromLeaderBorad(RectTransform button)
    {
        button.AnimationBobblePlay(() =>
        {
            GotoMap();
        });
    }

    public void GotoMap()
    {
        ELVOVEXGameSystem.Instance._navigator.SetGameState(ELVOVEXNavigator.GameState.HOME);
    }
}
