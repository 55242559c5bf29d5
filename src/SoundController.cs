/*
 * Drives the music, sound and tutorial toggle buttons of a dialog, plus a two-colour button image.
 * SMPISoundUI holds each button's type and images. ELVOVEXSoundUI calls
 * ELVOVEXSoundController.Init on enable to show the stored setting. The controller's OnProgress
 * plays a click and a bobble animation, then forwards to OnClick, which flips the setting in
 * ELVOVEXGameData and updates the audio. ELVOVEXImage picks its sprite from its map type each time
 * it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class SMPISoundUI: MonoBehaviour
{
    public BUTTONSOUNDTYPE buttonSoundType;
    public ELVOVEXSoundController soundController;
    public Image _checked;
    public Image _unChecked;
    public Image _boradImage;
    /// <summary>
    /// Dimming to alpha 0.7 marks a toggle that is off; tutorial buttons keep their look.
    /// </summary>
    public virtual void LowerBoradImageCapacity()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
            return;
        Color _color_alpha = _boradImage.color;
        _color_alpha.a = 0.7f;
        _boradImage.color = _color_alpha;
    }
    public virtual void HightBoradImageCapacity()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
            return;
        Color _color_alpha = _boradImage.color;
        _color_alpha.a = 1f;
        _boradImage.color = _color_alpha;
    }
    /// <summary>
    /// Shows checked or unchecked from the saved IsMusic or IsSound flag; any other type does
    /// nothing here.
    /// </summary>
    public virtual void CheckProperty()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
            return;
        if (buttonSoundType == BUTTONSOUNDTYPE.MUSIC)
        {
            if (ELVOVEXGameData.Instance.IsMusic == true)
            {
                Checked();

            }
            else
            {

                UnChecked();
            }
        }

        else if (buttonSoundType == BUTTONSOUNDTYPE.SOUND)
        {
            if (ELVOVEXGameData.Instance.IsSound == true)
            {
                Checked();

            }
            else
            {

                UnChecked();
            }
        }
   
    }
    /// <summary>
    /// Music is muted by zeroing the volume of the AudioSource on the object named "Music", which
    /// must exist in the scene, and restored to SoundBase's maxMusicVolume. Sound effects are
    /// switched through SoundBase.EnableSound.
    /// </summary>
    public virtual void OnClick()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.MUSIC)
        {
            if (ELVOVEXGameData.Instance.IsMusic == true)
            {
                UnChecked();
                ELVOVEXGameData.Instance.IsMusic = false;
                GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
            }
            else
            {
                Checked();
                ELVOVEXGameData.Instance.IsMusic = true;
                GameObject.Find("Music").GetComponent<AudioSource>().volume = SoundBase.Instance.maxMusicVolume;
            }
        }
        else if (buttonSoundType == BUTTONSOUNDTYPE.SOUND)
        {
            if (ELVOVEXGameData.Instance.IsSound == true)
            {
                UnChecked();
                ELVOVEXGameData.Instance.IsSound = false;
                SoundBase.Instance.EnableSound(false);
            }
            else
            {
                Checked();
                ELVOVEXGameData.Instance.IsSound = true;
                SoundBase.Instance.EnableSound(true);
            }

        }
        else if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
        {
            // The tutorial button closes the dialog, then after a 0.2 second wait activates the
            // Tutorial child of CanvasGlobal.
            soundController.CloseDialog();
            ELVOVEXGameSystem.Instance.WaittingForAction(0.2f, () =>
            {
                GameObject.Find("CanvasGlobal").transform.Find("Tutorial").gameObject.SetActive(true);
            });
        }
    }

    /// <summary>
    /// Checked and UnChecked swap which of the two images is active and set the board alpha to 1 or
    /// 0.7.
    /// </summary>
    public virtual void Checked()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
            return;
        _checked.gameObject.SetActive(true);
        _unChecked.gameObject.SetActive(false);
        HightBoradImageCapacity();

    }
    public virtual void UnChecked()
    {
        if (buttonSoundType == BUTTONSOUNDTYPE.TUTORIAL)
            return;
        _checked.gameObject.SetActive(false);
        _unChecked.gameObject.SetActive(true);
        LowerBoradImageCapacity();
    }




}

public class ELVOVEXImage : MonoBehaviour
{
    public enum BUTTONMAPTYPE
    {
        GREEN,
        ORANGE,
    }

    [SerializeField]
    private Image _image;

    public Sprite[] _image_sprite;


    public BUTTONMAPTYPE _button_map_type;

    protected void OnEnable()
    {
        // Index 0 holds the green sprite and index 1 the orange one, so _image_sprite needs at
        // least two entries.
        if (_button_map_type == BUTTONMAPTYPE.GREEN)
        {
            _image.sprite = _image_sprite[0];
        }
        else if (_button_map_type == BUTTONMAPTYPE.ORANGE)
        {
            _image.sprite = _image_sprite[1];
        }
    }

}

public class ELVOVEXSoundController : MonoBehaviour
{
    public AnimationManager _animationManager;
    /// <summary>
    /// Syncs the button with the saved setting; the return that follows does nothing extra.
    /// </summary>
    public void Init(SMPISoundUI soundUI)
    {
        
        soundUI.CheckProperty();
        
        return;

    }

    /// <summary>
    /// The click sound plays at once, while the setting changes only when the bobble animation's
    /// callback runs.
    /// </summary>
    public void OnProgress(SMPISoundUI soundUI)
    {
        SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
        soundUI._boradImage.GetComponent<RectTransform>().AnimationBobblePlay(() => {
            soundUI.OnClick();
        });
    }
    public void CloseDialog()
    {
        _animationManager.CloseMenu();
    }



}


public class ELVOVEXSoundUI : SMPISoundUI
{


    /// <summary>
    /// The button resyncs with the saved setting each time it becomes active, so changes made
    /// elsewhere show when it reopens.
    /// </summary>
    private void OnEnable()
    {
        soundController.Init(this);
    }
    /// <summary>
    /// These overrides only call the base versions, so behaviour is the same as in SMPISoundUI.
    /// </summary>
    public override  void LowerBoradImageCapacity()
    {
        base.LowerBoradImageCapacity();
    }
    public override void HightBoradImageCapacity()
    {
        base.HightBoradImageCapacity();


    }
    public override void CheckProperty()
    {
        base.CheckProperty();
    }
    public override void OnClick()
    {
        base.OnClick();        
    }

    public override void Checked()
    {
        base.Checked();
    }
    public override void UnChecked()
    {
        base.UnChecked();
    }
}
