/*
 * Applies Bound to this object's RectTransform on enable, and cancels the object's LeanTween
 * tweens on disable.
 */
using UnityEngine;

public class ELVOVEXAnimationBounceComponent : MonoBehaviour
{
    public void OnEnable()
    {
        ELVOVEXAnimationButtonExtension.Bound(base.GetComponent<RectTransform>());
    }

    public void OnDisable()
    {
        LeanTween.cancel(base.gameObject);
    }
}
