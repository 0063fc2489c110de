/*
 * Fetches a stage's hint files from the server one after another and merges their key=value lines
 * into one dictionary; GetData returns an empty string for unknown keys.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージのヒント文章をサーバーから取得する（1行に「キー=値」）
/// </summary>
public class TextDownload : MonoBehaviour
{
	Dictionary<string, string> data = new Dictionary<string, string> ();

	public IEnumerator Init (int stage, string[] names)
	{
		data.Clear ();
		for (int i = 0; i < names.Length; i++) {
			// Example: stage 3 and the name "a" request BaseURL + "hint/03/a.txt".
			string url = ServerExamination.BaseURL + "hint/" + stage.ToString ("00") + "/" + names [i] + ".txt";
			using (UnityWebRequest request = UnityWebRequest.Get (url)) {
				yield return request.Send ();
				if (request.isError || request.responseCode != 200) {
					Debug.LogWarning (url + " : " + request.responseCode + " " + request.error);
					// A failed file is skipped, so the later files still load.
					continue;
				}
				foreach (string line in request.downloadHandler.text.Split ('\n')) {
					int split = line.IndexOf ('=');
					// Lines with no '=', or starting with it, are ignored; later files overwrite
					// earlier keys, and a literal backslash-n becomes a line break.
					if (split > 0) data [line.Substring (0, split).Trim ()] = line.Substring (split + 1).Trim ().Replace ("\\n", "\n");
				}
			}
		}
	}

	public string GetData (string key)
	{
		string value;
		return data.TryGetValue (key, out value) ? value : string.Empty;
	}
}
