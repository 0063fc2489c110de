/*
 * Reports the current stage as cleared to the game server and records the clear locally in
 * PlayerPrefs; the two steps are independent, and a failed request is only logged.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

/// <summary>
/// ステージクリアの送信と保存
/// </summary>
public class ClearManager : MonoBehaviour
{
	public IEnumerator ServerSend ()
	{
		string url = ServerExamination.BaseURL + "api/clear.php?stage=" + GameEngine.stage_num;
		using (UnityWebRequest request = UnityWebRequest.Get (url)) {
			yield return request.Send ();
			if (request.isError || request.responseCode != 200) Debug.LogWarning (url + " : " + request.responseCode + " " + request.error);
		}
	}

	//SelectManagerが読むキー
	public void StageSave ()
	{
		// For stage 7 the key is "ClearStage7", and 1 marks that stage as cleared.
		PlayerPrefs.SetInt ("ClearStage" + GameEngine.stage_num, 1);
		PlayerPrefs.Save ();
	}
}
