/*
 * Pages through tutorial sprites with Back and Next buttons. Each press plays a click and runs the
 * button's bobble animation; only in the animation's callback does it move the page, update which
 * buttons are interactable, clamp the index and show that sprite.
 */
using NorvizoMiniProject.BackEnd;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
public class Tutorial : MonoBehaviour
{
    public Sprite[] sprites;

    public Image image;

    private int page = 0;

    [SerializeField]
    private RectTransform back;
    [SerializeField]
    private RectTransform next;
    private void OnEnable()
    {
        CheckNextBack(page);
    }
    public void Next(RectTransform button)
    {
        SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () =>
        {
            page++;
            CheckNextBack(page);
            // The clamp keeps sprites[page] in range. The button check runs first on the unclamped
            // value, which still disables the right button at either end.
            page = Mathf.Clamp(page, 0, sprites.Length - 1);
            SetImage();
        });
    }

    public void Back(RectTransform button )
    {
        SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () =>
        {
            page--;
            CheckNextBack(page);
            page = Mathf.Clamp(page, 0, sprites.Length - 1);
            SetImage();
        });
    }
    private void SetImage()
    {
        image.sprite = sprites[page];
    }

    /// <summary>
    /// With a single sprite both buttons are disabled, because page 0 is also the last index.
    /// </summary>
    private void CheckNextBack(int page)
    {
        if (page >= sprites.Length - 1)
        {
            next.gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            next.gameObject.GetComponent<Button>().interactable = true; 
        }

        if (page <= 0)
        {
            back.gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            back.gameObject.GetComponent<Button>().interactable = true;
        }
    }
}
