/*
 * Shows earned trophies. Start marks every trophy whose PlayerPrefs key "Trophy_<index>" holds
 * "get", and TrophyGet marks one and saves that key, so trophy and param must line up by index.
 */
using UnityEngine;

public class UI_Trophy : MonoBehaviour {
	public GameObject obj;
	[System.Serializable]
	public struct Parameter{
		public string title;
		public string description;
	}
	public GameObject[] trophy;
	public Parameter[] param;
	void Start () {
		TrophyLoad();
	}
	
	public void TrophyGet(int num){
		GameObject mark = trophy [num].transform.Find ("Trophy_Mark").gameObject;
		GameObject title = trophy [num].transform.Find ("Trophy_Title").gameObject;
		// Marking sets an opaque white tint on the child Trophy_Mark and puts the param title on
		// Trophy_Title. TrophyLoad repeats this for saved entries.
		mark.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 1f);
		title.GetComponent<UILabel> ().text = param [num].title;
		PlayerPrefs.SetString ("Trophy_" + num , "get");
	}
	public void TrophyChange(bool enable)
	{
		obj.SetActive(enable);
	}
	private void TrophyLoad(){
		for(int i =0; i < trophy.Length; i++){
			if(PlayerPrefs.GetString("Trophy_" + i, "non") == "get"){
				GameObject mark = trophy [i].transform.Find ("Trophy_Mark").gameObject;
				GameObject title = trophy [i].transform.Find ("Trophy_Title").gameObject;
				mark.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 1f);
				title.GetComponent<UILabel> ().text = param [i].title;
			}
		}
	}
}
