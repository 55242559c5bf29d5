/*
 * Applies ELVOVEXAnimationButtonExtension.Bound to the serialized _image_hard RectTransform
 * whenever this component is enabled.
 */
using UnityEngine;

public class ELVOVEXLiveAnimation : MonoBehaviour
{
    [SerializeField]
    private RectTransform _image_hard;

    private void OnEnable()
    {
        ELVOVEXAnimationButtonExtension.Bound(_image_hard);
    }
}
