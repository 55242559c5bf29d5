/*
 * Button feedback tweens built on LeanTween. Each method scales or nudges a RectTransform in short
 * steps chained through setOnComplete callbacks, and several hand the caller's action to
 * ELVOVEXGameSystem.Instance.WaittingForAction when the last step ends. Bound loops without end,
 * and CancelTween stops every tween on the button's GameObject.
 */
using System;
using UnityEngine;

public static class ELVOVEXAnimationButtonExtension
{
	static public void Bound(this RectTransform rectTransform)
	{
		// The scale jumps to 1.3 and then ping-pongs to 1 with an elastic ease. It keeps looping
		// until cancelled, for example by CancelTween.
		rectTransform.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		LeanTween.scale(rectTransform, Vector3.one, 1f).setEase(LeanTweenType.easeOutElastic).setLoopPingPong();
	}

	/// <summary>
	/// Animations the bounce.
	/// </summary>
	/// <param name="button">Button.</param>
	static public void AnimationBounce(this RectTransform button, Action action)
	{
		// The button grows to 1.3 in 0.1 s and then settles back to 1 over 0.6 s. Only after that
		// is action invoked directly, and a null action is skipped.
		LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => 
		{
			LeanTween.scale(button, new Vector3(1f, 1f, 1f), 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
			{
				if (action != null)
				{
					action();
				}
			});
		});
	}

	/// <summary>
	/// Animations the button play.
	/// </summary>
	/// <param name="button">Button.</param>
	static public void AnimationButtonPlay(this RectTransform button, Action action)
	{
		Vector2 scale = new Vector2(1.25f, 1.25f);
		// Both steps last 0.05 s, so the action is handed on after about 0.1 s.
		LeanTween.scale(button, scale, 0.05f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() => 
		{
			LeanTween.scale(button, new Vector2(1f, 1f), 0.05f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() => 
			{
				ELVOVEXGameSystem.Instance.WaittingForAction(action);
			});
		});
	}

	static public void AnimationScaleToPlay(this RectTransform button, Action action)
	{
		// Linear steps of 0.15 s up to 1.2 and back, so the action is handed on after about 0.3 s.
		Vector2 scale = new Vector2(1.2f, 1.2f);
		LeanTween.scale(button, scale, 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => 
		{
			LeanTween.scale(button, new Vector2(1f, 1f), 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => 
			{
				ELVOVEXGameSystem.Instance.WaittingForAction(action);
			});
		});
	}

	/// <summary>
	/// Animations the button back play.
	/// </summary>
	/// <param name="button">Button.</param>
	static public void AnimationButtonBackPlay(this RectTransform button, Action action)
	{
		Vector2 scale = new Vector2(1.3f, 1.3f);
		Vector2 position_Original = button.localPosition;
		Vector2 position = new Vector2(position_Original.x + 18f, position_Original.y - 18f);
		// The button is nudged 18 right and 18 down in 0.02 s. From there the scale pulse and the
		// move back to the saved position run together, and action is handed on once the scale
		// returns to 1.
		LeanTween.move(button, position, 0.02f).setEase(LeanTweenType.easeOutBack).setOnComplete(() => 
		{
			LeanTween.scale(button, scale, 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
			{
				LeanTween.scale(button, new Vector2(1f, 1f), 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
				{
					ELVOVEXGameSystem.Instance.WaittingForAction(action);
				});
			});
			LeanTween.move(button, position_Original, 0.02f).setEase(LeanTweenType.easeOutBack);
		});
	}
	
	/// <summary>
	/// Any running tween on the button is cancelled first, so a repeated tap restarts the bobble
	/// from the current scale.
	/// </summary>
	static public void AnimationBobblePlay(this RectTransform button, Action action = null)
	{
		if (LeanTween.isTweening(button.gameObject))
		{
			LeanTween.cancel(button.gameObject);
		}
		// The grow and the shrink that starts 0.12 s later overlap. The action is handed on at
		// once, without waiting for either tween.
		LeanTween.scale(button, new Vector2(1.3f, 1.3f), 0.6f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(button, new Vector2(1f, 1f), 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
		                                                       {
		}).setDelay(0.12f);
		ELVOVEXGameSystem.Instance.WaittingForAction(action);
	}

	/// <summary>
	/// Animations the zoom button play.
	/// </summary>
	/// <param name="button">Button.</param>
	static public void AnimationZoomButtonPlay(this RectTransform button, Action action)
	{
		// Same nudge, pulse and return sequence as AnimationButtonBackPlay.
		Vector2 scale = new Vector2(1.3f, 1.3f);
		Vector2 position_Original = button.localPosition;
		Vector2 position = new Vector2(position_Original.x + 18f, position_Original.y - 18f);
		LeanTween.move(button, position, 0.02f).setEase(LeanTweenType.easeOutBack).setOnComplete(() => 
		{
			LeanTween.scale(button, scale, 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
			{
				LeanTween.scale(button, new Vector2(1f, 1f), 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => 
				{
					ELVOVEXGameSystem.Instance.WaittingForAction(action);
				});
			});
			LeanTween.move(button, position_Original, 0.02f).setEase(LeanTweenType.easeOutBack);
		});
	}

	static public void CancelTween(this RectTransform button)
	{
		if (LeanTween.isTweening(button.gameObject))
		{
			LeanTween.cancel(button.gameObject);
		}
	}
}
