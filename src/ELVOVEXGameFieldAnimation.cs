/*
 * Each enable waits time_delay seconds in a coroutine, then moves the object to a fixed world
 * position over 0.5 s with an easeOutBack overshoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ELVOVEXGameFieldAnimation : MonoBehaviour
{
    public float time_delay;

    private void OnEnable()
    {
        StartCoroutine(IEMove());
    }

    IEnumerator IEMove()
    {
        yield return new WaitForSeconds(time_delay);
        LeanTween.move(gameObject, new Vector3(-11.4f, 3.93f, 0), 0.5f).setEase(LeanTweenType.easeOutBack);
    }
}
