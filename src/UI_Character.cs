/*
 * Maps speaker tags to display names and portraits. Find returns the first matching entry or null,
 * and GameEngine uses it for the speaker name. CharacterShow puts a portrait on the left for
 * "Left" and on the right for any other side string.
 */
using UnityEngine;

public enum SelectCharacter
{
	Satoru,
	Jin,
}

/// <summary>
/// 話し手の名前と立ち絵
/// </summary>
public class UI_Character : MonoBehaviour
{
	[System.Serializable]
	public class Character
	{
		public string name;
		public Sprite sprite;
		//TextParameter.Character / SelectCharacter の名前
		public string tag;
	}
	public Character[] setting;
	public UILabel name_label;
	public UI2DSprite left;
	public UI2DSprite right;

	public Character Find (string tag)
	{
		for (int i = 0; i < setting.Length; i++) {
			if (setting [i].tag == tag) return setting [i];
		}
		return null;
	}

	public void CharacterShow (SelectCharacter chara, string side)
	{
		UI2DSprite target = side == "Left" ? left : right;
		// The character must have an entry in setting, since Find returns null otherwise.
		target.sprite2D = Find (chara.ToString ()).sprite;
		target.gameObject.SetActive (true);
	}
}
