/*
 * Same episode label and remove-ads switching as UI_Joint, without the "Episode : " prefix, plus
 * MenuChange to show or hide the menu root object.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour
{

	public GameObject obj;
	public GameObject close;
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
		int st_left = GameEngine.stage_num / 10 % 10;
		int st_right = GameEngine.stage_num % 10;
		
		if(GameEngine.stage_num == 15) {
			st_num.text = "EX-01";
		} else if(GameEngine.stage_num == 16) {
			st_num.text = "EX-02";
		} else if(GameEngine.stage_num == 17) {
			st_num.text = "EX-03";
		} else if(GameEngine.stage_num == 18) {
			st_num.text = "EX-04";
		} else {
			// The leading empty string makes + concatenate the two ints as text rather than add
			// them, so stage 3 yields "03", not 3.
			st_num.text = "" + st_left + st_right;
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
	/// <summary>
	/// Leaves both and_btns and ios_btns inactive; IAPShow is the only path that turns and_btns on.
	/// </summary>
	public void IAPHide()
	{
		before_rect.SetActive (false);
		after_rect.SetActive (true);
		iap_banner.SetActive (false);
		and_btns.SetActive (false);
		ios_btns.SetActive (false);
	}
	public void MenuChange(bool enable)
	{
		obj.SetActive(enable);
	}
}
