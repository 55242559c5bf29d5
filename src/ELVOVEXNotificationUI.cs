/*
 * Shows and toggles the notification setting: on enable it copies
 * ELVOVEXGameData.Instance.IsNotification locally, and each click flips the copy, writes it back
 * and redraws the tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXNotificationUI : MonoBehaviour
{
    [SerializeField]
    private Image tick;

    [SerializeField]
    private Sprite[] tickSprite;

    private bool isNotification;

    public void OnButtonClick(RectTransform button)
    {
        // Disabled until the press animation completes, so a second click cannot flip the setting
        // twice.
        button.GetComponent<Button>().enabled = false;
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () => {
            isNotification = !isNotification;
            ELVOVEXGameData.Instance.IsNotification = isNotification;
            SetNotificationOption();
            button.GetComponent<Button>().enabled = true;
        });
    }

    private void OnEnable()
    {
        isNotification = ELVOVEXGameData.Instance.IsNotification;
        SetNotificationOption();
    }

    private void SetNotificationOption()
    {
        // tickSprite[0] marks on and [1] marks off, so the array needs two entries.
        if (isNotification)
        {
            tick.sprite = tickSprite[0];
        }
        else
        {
            tick.sprite = tickSprite[1];
        }
    }
}
