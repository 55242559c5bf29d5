/*
 * Plays a mole sprite animation on enable, but only if LevelManager's item-move-first-time flag is
 * set one frame later. The first frame plays the appearance sound and spawns a ground-hit effect.
 * The fifth frame holds for three seconds, and every other frame lasts 0.025 seconds.
 */
using UnityEngine;
using System.Collections;

public class MoleBlockAnimation : MonoBehaviour
{
	[SerializeField]
	private Sprite[] mole_sprite;

	[SerializeField]
	private Sprite[] mole_sprite_up;

	[SerializeField]
	private Sprite[] mole_sprite_down;
	[SerializeField]
	private	SpriteRenderer spriteRenderer;

	void OnEnable ()
	{
		StartCoroutine (AnimationMole (mole_sprite));
	}

	IEnumerator AnimationMole (Sprite[] mole)
	{
		// The flag is read one frame after enabling, not during OnEnable itself.
		yield return null;

		if (LevelManager.THIS._isItemMoveFirstTime) {
			StartCoroutine (MoleAnimationWithExplostion (mole));
		}
	}

	IEnumerator MoleAnimationWithExplostion (Sprite[] mole)
	{
		for (int i = 0; i < mole.Length; i++) {
			spriteRenderer.sprite = mole [i];

			if (i == 0) {
				SoundBase.Instance._audioSource.PlayOneShot (SoundBase.Instance.mole_appearance);
				GameObject affect = Instantiate (Resources.Load ("Prefabs/NewAffect/CFXM4 Drill Ground Hit (COLLIDE)"), transform.position, Quaternion.identity) as GameObject;
				Vector3 pos = transform.position;
				pos.y += 0.5f;
				pos.z = -15f;
				affect.transform.position = pos;
			}

			if (i == 4) {
				yield return new WaitForSeconds (3f);
			} else {
				yield return new WaitForSeconds (0.025f);
			}
		}
	}
}
