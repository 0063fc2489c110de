/*
 * Controls the toolbars: top and bottom bars, a group of move arrows and a group of action
 * buttons, each bundled in a serializable struct. Init may shift the bars by device-specific
 * offsets, initialises their fades and hides every group. ChangeBtnMode then switches between the
 * move and action groups, ChangeBtnAction and ChangeBtnMove pick which buttons in a group show,
 * and RePosition restores the bars' base anchors.
 */
using UnityEngine;

public class UI_Toolbar : MonoBehaviour {
	public GameObject obj;
	[System.Serializable]
	public struct TopToolbar
	{
        public GameObject obj;
        public GameObject menu;
		public GameObject event_menu;
        public GameObject hint;
        public GameObject location_frame;
        public UILabel location_label;
	}
	[System.Serializable]
	public struct BottomToolbar
	{
        public GameObject obj;
        public GameObject text_frame;
        public GameObject chara_frame;
	}
	[System.Serializable]
	public struct BtnMove
	{
        public GameObject obj;
        public GameObject btn_left;
		public GameObject btn_right;
		public GameObject btn_center;
	}
	[System.Serializable]
	public struct BtnAction
	{
		public GameObject obj;
		public GameObject btn_tap;
		public GameObject btn_back;
		public GameObject btn_close;
	}
	public TopToolbar top;
	public BottomToolbar bottom;
	public BtnMove move;
	public BtnAction action;

	public void Init()
	{
		// Offsets are applied only when the remove_ads item flag is not set; otherwise the anchors
		// stay as they are.
		if(!IAPExtention.GetItemFlug("remove_ads")){
			ToolderSetting();
		}
		top.obj.GetComponent<UI_Fade>().Init();
		bottom.obj.GetComponent<UI_Fade>().Init();
		top.obj.SetActive(false);
		bottom.obj.SetActive(false);
		move.obj.SetActive(false);
		action.obj.SetActive(false);
		bottom.text_frame.SetActive(false);
	}
	public void ToolderSetting()
	{
		// Offsets read by key: tool_top is subtracted from the top bar's anchors and tool_bottom
		// is added to the bottom bar's.
		int ui_top = Act.ActData.GetInt("tool_top");
		int ui_bottom = Act.ActData.GetInt("tool_bottom");
		UI2DSprite ui_bg_top = top.obj.GetComponent<UI2DSprite>();
		UI2DSprite ui_bg_bottom = bottom.obj.GetComponent<UI2DSprite>();
		UI2DSprite ui_bg_move = move.obj.GetComponent<UI2DSprite>();
		UI2DSprite ui_bg_action = action.obj.GetComponent<UI2DSprite>();
		// Base anchors: the top bar runs from 0 to -256 and the bottom bar from 0 to 480. A
		// terminal branch below may then overwrite them.
		if(GameEngine.stage_num == -1){
			ui_bg_top.topAnchor.absolute = 0;
			ui_bg_top.bottomAnchor.absolute = -256;
			ui_bg_bottom.topAnchor.absolute = 480;
			ui_bg_bottom.bottomAnchor.absolute = 0;
		}
		// use_terminal defaults to smartphone when unset. Example with tool_top 40 and tool_bottom
		// 20: the top anchors become -40 and -296, and the bottom anchors become 500 and 20.
		if(PlayerPrefs.GetString("use_terminal", "smartphone") == "smartphone"){
			ui_bg_top.topAnchor.absolute = -1 * ui_top;
			ui_bg_top.bottomAnchor.absolute = -256 + -1 * ui_top;
			ui_bg_bottom.topAnchor.absolute = 480 + ui_bottom;
			ui_bg_bottom.bottomAnchor.absolute =  0 + ui_bottom;
		}
		else if(PlayerPrefs.GetString("use_terminal", "smartphone") == "and_tablet"){
			ui_bg_top.topAnchor.absolute = -1 * ui_top;
			ui_bg_top.bottomAnchor.absolute = -256 + -1 * ui_top;
			ui_bg_bottom.topAnchor.absolute = 480 + ui_bottom;
			ui_bg_bottom.bottomAnchor.absolute =  0 + ui_bottom;
		}
		else if(PlayerPrefs.GetString("use_terminal", "smartphone") == "ios_tablet"){
			// ios_tablet reads its own bottom offset and leaves the top bar's anchors untouched.
			ui_bottom = Act.ActData.GetInt("tool_bottom_ipad");
			ui_bg_bottom.topAnchor.absolute = 480 + ui_bottom;
			ui_bg_bottom.bottomAnchor.absolute =  0 + ui_bottom;
		}
	}
	public void ChangeBtnMode(string mode)
	{
		// Any other mode leaves both groups as they were.
		if (mode == "action")
		{
			move.obj.SetActive(false);
			action.obj.SetActive(true);
		}
		else if (mode == "move")
		{
			move.obj.SetActive(true);
			action.obj.SetActive(false);
		}
	}
	/// コマンドボタンを入れ替える
	/// タップ/戻る/閉じる
	public void ChangeBtnAction(string btn_name)
	{
		// All three buttons are hidden first, so at most one shows; an unknown name leaves none
		// visible.
		action.btn_tap.SetActive(false);
		action.btn_back.SetActive(false);
		action.btn_close.SetActive(false);
		if (btn_name == "tap")
		{
			action.btn_tap.SetActive(true);
		}
		else if (btn_name == "back")
		{
			action.btn_back.SetActive(true);
		}
		else if (btn_name == "close")
		{
			action.btn_close.SetActive(true);
		}
	}
	/// 矢印先の有効無効を入れ替える
	/// スクリーンナンバー
	public void ChangeBtnMove(int screen_num)
	{
		// Arrows are reset on every call. Screens 2, 5, 10 and 14, and any screen not listed, show
		// none.
		move.btn_left.SetActive(false);
		move.btn_right.SetActive(false);
		move.btn_center.SetActive(false);
        switch(screen_num){
            case 0:
                // Stage 4 shows no arrow on screen 0, and stages 13 and 14 show only the left one.
                // Screens 3 and 4 show an arrow only from stage 8 on.
                if(GameEngine.stage_num == 4){
                    break;
                }
                else if(GameEngine.stage_num == 13 || GameEngine.stage_num == 14){
                    move.btn_left.SetActive(true);
                }
                else{
                    move.btn_left.SetActive(true);
                    move.btn_right.SetActive(true);
                }
                break;
            case 1:
                move.btn_left.SetActive(true);
                break;
            case 2:
                break;
            case 3:
                if(GameEngine.stage_num >= 8){
                    move.btn_left.SetActive(true);
                }
                break;
            case 4:
                if(GameEngine.stage_num >= 8){
                    move.btn_right.SetActive(true);
                }
                break;
            case 5:
                break;
            case 6:
                if(GameEngine.stage_num == 4){
                    break;
                }
                move.btn_right.SetActive(true);
                break;
            case 7:
                move.btn_left.SetActive(true);
                break;
            case 8:
                move.btn_right.SetActive(true);
                break;
            case 9:
                move.btn_left.SetActive(true);
                break;
            case 10:
                break;
            case 11:
                move.btn_right.SetActive(true);
                break;
            case 12:
                move.btn_left.SetActive(true);
                move.btn_right.SetActive(true);
                break;
            case 13:
                move.btn_left.SetActive(true);
                break;
            case 14:
                break;
            case 15:
                move.btn_right.SetActive(true);
                break;
            default:
                break;
        }	
	}
    public void ChangeLocationLabel(string name)
    {
        top.location_label.text = name;
    }
    /// <summary>
    /// Restores the same base anchors as the stage -1 case, dropping any offsets. The move and
    /// action bars are not touched.
    /// </summary>
    public void RePosition()
    {
        UI2DSprite ui_bg_top = top.obj.GetComponent<UI2DSprite>();
		UI2DSprite ui_bg_bottom = bottom.obj.GetComponent<UI2DSprite>();
        UI2DSprite ui_bg_move = move.obj.GetComponent<UI2DSprite>();
		UI2DSprite ui_bg_action = action.obj.GetComponent<UI2DSprite>();
        ui_bg_top.topAnchor.absolute = 0;
        ui_bg_top.bottomAnchor.absolute = -256;
        ui_bg_bottom.topAnchor.absolute = 480;
        ui_bg_bottom.bottomAnchor.absolute = 0;
    }
}
