/*
 * Wrappers around LeanTween for GameObjects and one RectTransform: elastic scale pulses, ping-pong
 * moves, and plain moves or scales. Most take an optional completion action that is skipped when
 * null. Moves on a GameObject use world position, except MoveToLocalPingPong, which uses local
 * position. The RectTransform overload tweens the anchored position.
 */
using UnityEngine;
using System;

public static class GameObjectAnimation
{
	static public void BoundTop(this GameObject obj, Vector3 scale)
	{
		// Both scales are queued at once. The tween to scale runs for 0.8 s while the one to 0.7
		// starts after 0.12 s, so the two overlap on the same object.
		LeanTween.scale(obj, scale, 0.8f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(obj, new Vector3(0.7f, 0.7f, 1f), 0.9f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
	                                                                                         {
	}).setDelay(0.12f);
	}

	static public void Bound(this GameObject obj)
	{
		// The object reaches 0.75 in 1 s, then ping-pongs between 0.75 and 0.7 until the object's
		// tweens are cancelled.
		LeanTween.scale(obj, new Vector3(0.75f, 0.75f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
		{
			LeanTween.scale(obj, new Vector3(0.7f, 0.7f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setLoopPingPong();
		});
	}
	
	/// <summary>
	/// Moves to ping pong.
	/// </summary>
	/// <param name="gameObject_">Game object_.</param>
	/// <param name="position_">Position_.</param>
	/// <param name="time">Time.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="oncompleted">Oncompleted.</param>
	static public void MoveToPingPong(this GameObject gameObject_, Vector3 position_, float time = 1f, LeanTweenType easeType = LeanTweenType.linear, Action oncompleted = null)
	{
		// setLoopPingPong is called without a count, so the move keeps going to position_ and
		// back.
		LeanTween.move(gameObject_, position_, time).setEase(easeType).setOnComplete(() => 
		                                                                             {
			if (oncompleted != null)
			{
				oncompleted();
			}
		}).setLoopPingPong();
	}
	
	static public void MoveToLocalPingPong(this GameObject gameObject_, Vector3 position_, float time = 1f, LeanTweenType easeType = LeanTweenType.linear, Action oncompleted = null)
	{
		// Same as MoveToPingPong, but it tweens the position relative to the parent.
		LeanTween.moveLocal(gameObject_, position_, time).setEase(easeType).setOnComplete(() => 
		                                                                             {
			if (oncompleted != null)
			{
				oncompleted();
			}
		}).setLoopPingPong();
	}
	
	/// <summary>
	/// Moves to.
	/// </summary>
	/// <param name="gameObject_">Game object_.</param>
	/// <param name="position_">Position_.</param>
	/// <param name="time">Time.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="oncompleted">Oncompleted.</param>
	static public void MoveTo(this GameObject gameObject_, Vector3 position_, float time = 1f, LeanTweenType easeType = LeanTweenType.linear, Action oncompleted = null)
	{
		LeanTween.move(gameObject_, position_, time).setEase(easeType).setOnComplete(() => 
		                                                                             {
			if (oncompleted != null)
			{
				oncompleted();
			}
		});
	}

	/// <summary>
	/// Scales to.
	/// </summary>
	/// <param name="gameObject_">Game object_.</param>
	/// <param name="scale_">Scale_.</param>
	/// <param name="time">Time.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="oncompleted">Oncompleted.</param>
	static public void ScaleTo(this GameObject gameObject_, Vector3 scale_, float time, LeanTweenType easeType, Action oncompleted = null)
	{
		// Unlike the move helpers, time and easeType have no defaults here.
		LeanTween.scale(gameObject_, scale_, time).setEase(easeType).setOnComplete(() => 
		                                                                           {
			if (oncompleted != null)
			{
				oncompleted();
			}
		});
	}

	static public void MoveTo(this RectTransform recttransform, Vector2 position_, float time, LeanTweenType easeType, Action oncompleted)
	{
		// The Vector2 target becomes a Vector3 with z set to 0.
		LeanTween.move(recttransform, position_, time).setEase(easeType).setOnComplete(() =>
		                                                                               {
			if (oncompleted != null)
			{
				oncompleted();
			}
		});
	}
}
