/*
 * Sets the episode label from GameEngine.stage_num and switches the ad-related objects on or off
 * depending on the remove-ads flag.
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour {
	public GameObject obj;
	public UILabel st_num;
	public UILabel title_label;
	public UILabel subtitle_label;
	public GameObject before_rect;
	public GameObject after_rect;
	public GameObject iap_banner;
	public GameObject and_btns;
	public GameObject ios_btns;
	public void Init()
	{
		// Tens and units digits are shown side by side, so single digits get a leading zero: stage
		// 7 gives "Episode : 07" and stage 12 gives "Episode : 12". Stages 15 to 18 take the EX
		// labels instead.
		int st_left = GameEngine.stage_num / 10 % 10;
		int st_right = GameEngine.stage_num % 10;
		if(GameEngine.stage_num == 15) {
			st_num.text = "Episode : EX-01";
		} else if(GameEngine.stage_num == 16) {
			st_num.text = "Episode : EX-02";
		} else if(GameEngine.stage_num == 17) {
			st_num.text = "Episode : EX-03";
		} else if(GameEngine.stage_num == 18) {
			st_num.text = "Episode : EX-04";
		} else {
			st_num.text = "Episode : " + st_left.ToString() + st_right.ToString();
		}
		if (IAPExtention.GetRemoveAdsFlug ()) { IAPHide (); }
		else { IAPShow (); }
	}

	public void IAPShow()
	{
		before_rect.SetActive (true);
		after_rect.SetActive (false);
		iap_banner.SetActive (true);
		and_btns.SetActive (true);
		ios_btns.SetActive (false);
	}
	public void IAPHide()
	{
		before_rect.SetActive (false);
		after_rect.SetActive (true);
		iap_banner.SetActive (false);
		and_btns.SetActive (false);
		ios_btns.SetActive (false);
	}
}
