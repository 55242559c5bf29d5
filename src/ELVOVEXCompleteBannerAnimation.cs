/*
 * Each time the banner is enabled it jumps 1000 units above its anchor, slides to the anchor over
 * 0.4 s, waits one second, then slides back up to the same offset.
 */
using UnityEngine;

public class ELVOVEXCompleteBannerAnimation : MonoBehaviour
{
    private void OnEnable()
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1000);
        GameObjectAnimation.MoveTo(gameObject.GetComponent<RectTransform>(), Vector3.zero, 0.4f, LeanTweenType.easeOutSine, () => {
            ELVOVEXGameSystem.Instance.WaittingForAction(1f, () =>
            {
                GameObjectAnimation.MoveTo(gameObject.GetComponent<RectTransform>(), new Vector2(0f, 1000), 0.4f, LeanTweenType.easeInSine, () => { });
            });
        });
    }
}
