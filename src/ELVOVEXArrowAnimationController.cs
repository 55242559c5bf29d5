/*
 * When the object starts, each configured arrow begins an endless back-and-forth tween of its
 * transform toward its own paired local position, taking half a second each way with linear
 * easing.
 */
using UnityEngine;
using System;

public class ELVOVEXArrowAnimationController : MonoBehaviour
{
    [Serializable]
    public class Arrow
    {
        public Transform arrow;
        public Vector3 position;

    }

    [SerializeField]
    private ARROWTYPE arrowType;

    [SerializeField]
    private Arrow[] arrow;

    private void Start()
    {
        AnimationArrow();
    }

    private void AnimationArrow()
    {
        foreach(Arrow a in arrow)
        {
            GameObjectAnimation.MoveToLocalPingPong(a.arrow.gameObject, a.position, 0.5f, LeanTweenType.linear);
        }
    }

}
