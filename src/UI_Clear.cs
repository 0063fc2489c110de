/*
 * Shows the clear banner for three seconds, then lifts the system button limit and opens the joint
 * screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージクリア画面、そのあとジョイント画面
/// </summary>
public class UI_Clear : MonoBehaviour
{
	public GameObject obj;
	public UILabel label;
	public UI_Joint joint;
	public BtnManager btn;

	public IEnumerator ClearShow ()
	{
		// Example: stage 7 gives "STAGE 07 CLEAR".
		label.text = "STAGE " + GameEngine.stage_num.ToString ("00") + " CLEAR";
		obj.SetActive (true);
		yield return new WaitForSeconds (3f);
		obj.SetActive (false);
		btn.system_limiter = false;
		joint.obj.SetActive (true);
	}
}
