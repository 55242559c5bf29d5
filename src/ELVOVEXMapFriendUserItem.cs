/*
 * Shows up to four stacked friend avatars for one map level and lets a button fan them out for a
 * short time. Initialize caps the count at four and activates that many slots, each offset 5 units
 * diagonally, loading each picture by social id. The URL comes from ELVOVEXMapFacebookUsers'
 * friend list. ExtendImage tweens slots 1 to 3 outward and locks the button. Two seconds later,
 * DistendImage tweens them back and the button is unlocked after the return tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXMapFriendUserItem : MonoBehaviour {

    private const float DISTANCE = 77f;
    private const float START_UP = 5f;
    private const float TIME_MOVE = 0.5f;
    private const float DELAY_EXTEND = 2f;

    private Button _button;

    [SerializeField]
    private RectTransform[] profileTrans = new RectTransform[4];

    public void Initialize(ELVOVEXFriendTopLevel[] users)
    {
        var count = users.Length;
        if (count > 4)
        {
            count = 4;
        }
        EnableImage(count,users);
    }

    public void ExtendImage(Button button)
    {
        Vector2[] position = new Vector2[3];
        // Slot 1 moves to (69, 0), slot 2 to (0, 77) and slot 3 to (69, 77), while slot 0 stays
        // near the origin, forming a 2 by 2 block.
        position[0] = new Vector2(DISTANCE - 8, 0);
        position[1] = new Vector2(0, DISTANCE);
        position[2] = new Vector2(DISTANCE - 8, DISTANCE);

        var countActivate = 0;
        for (int i = 1; i < profileTrans.Length; i++)
        {
            if (profileTrans[i].gameObject.activeSelf)
            {
                LeanTween.move(profileTrans[i], position[i - 1], TIME_MOVE).setEase(LeanTweenType.easeOutBack);
                countActivate++;
            }
        }
        // With only one friend no slot moves, so the button is not locked and no return is
        // scheduled.
        if (countActivate > 0)
        {
            _button = button;
            button.interactable = false;
            // Invoke finds the method by name, so renaming DistendImage or EnableButton stops the
            // callback without a compile error.
            Invoke("DistendImage", DELAY_EXTEND);
        }
    }

    private void DistendImage()
    {
        for(int i = 1 ; i < profileTrans.Length; i++)
        {
            if(profileTrans[i].gameObject.activeSelf)
            {
                // Returns each slot to its stacked position, for example slot 2 to (10, 10), the
                // same spot EnableImage gave it.
                LeanTween.move(profileTrans[i], new Vector2(i * START_UP, i * START_UP), TIME_MOVE).setEase(LeanTweenType.easeInBack);
            }
        }
        // Waits 0.6 seconds so the 0.5-second return tween ends before the button can be pressed
        // again.
        Invoke("EnableButton", TIME_MOVE + 0.1f);
    }

    private void EnableButton()
    {
        _button.interactable = true;
        _button = null;
    }

    private void EnableImage(int count, ELVOVEXFriendTopLevel[] users)
    {
        for(int i = 0;i < profileTrans.Length;i++)
        {
            if(i < count)
            {
                // Slot i sits i times 5 units up and right, so four friends form a small diagonal
                // stack.
                profileTrans[i].anchoredPosition = new Vector2(i * START_UP, i * START_UP);
                profileTrans[i].gameObject.SetActive(true);
                var _profileImage = profileTrans[i].GetChild(0).GetComponent<Image>();
                ELVOVEXGameSystem.Instance.facebookService.LoadProfileByURL(users[i].social_id, ELVOVEXMapFacebookUsers.GetProfileUrlByID(users[i].social_id), _profileImage);
            }
            else
            {
                // Unused slots are reset to the origin and hidden so a reused item shows no old
                // friend.
                profileTrans[i].anchoredPosition = Vector2.zero;
                profileTrans[i].gameObject.SetActive(false);
            }
        }
    }
}
