/*
 * On enable, slides the panel in from 1000 units above over _time seconds, holds for
 * _time_delay_move_back, then slides it back out.
 */
using UnityEngine;

public class ELVOVEXPreparePlayGround : MonoBehaviour
{
    [SerializeField]
    private AnimationManager animationManager;

    public float _time = 0.5f;
    public float _time_delay_move_back = 1f;


    private void OnEnable()
    {
        this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1000);
        GameObjectAnimation.MoveTo(this.gameObject.GetComponent<RectTransform>(), Vector3.zero, _time, LeanTweenType.easeOutSine, () => {
            ELVOVEXGameSystem.Instance.WaittingForAction(_time_delay_move_back, () =>
            {
                GameObjectAnimation.MoveTo(this.gameObject.GetComponent<RectTransform>(), new Vector2(0f, 1000), _time, LeanTweenType.easeInSine, () => {
                    // OnFinished runs before the parent is deactivated, which also disables this
                    // object until something enables it again.
                    animationManager.OnFinished();
                    transform.parent.gameObject.SetActive(false);
                });
            });
        });
    }
    
}
