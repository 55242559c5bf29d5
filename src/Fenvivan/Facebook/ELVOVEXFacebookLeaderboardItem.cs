/*
 * Keeps public references to the image, sprite renderer, and rank, name and score texts for one
 * leaderboard row.
 */
using UnityEngine;


using UnityEngine.UI;

namespace Fenvivan.Facebook
{
	public class ELVOVEXFacebookLeaderboardItem : MonoBehaviour {

		public Image sp_img;
		public SpriteRenderer sp_renderer;
		public Text rank_num_text;
		public Text name_text;
		public Text score_text;



	}
}
