/*
 * One line of a text event: the speaker, the text, and tags that colour it, pause it or trigger
 * gimmicks; a Null speaker ends a block in GameEngine.
 */
using System.Collections.Generic;

/// <summary>
/// テキストイベントの1行（話し手、文章、タグ）
/// </summary>
[System.Serializable]
public class TextParameter
{
	public enum Character
	{
		Null,
		Satoru,
		Jin,
		Ayane,
	}

	[System.Serializable]
	public class Tag
	{
		//"a/b"：aを囲み、bの中のaを置き換える
		public string target;
		//"[ff0000]" などの色、"[w0.1]" の待ち、"[" のないものはギミック名
		public string tag_code;
	}

	public Character character;
	public string text;
	public List<Tag> tags = new List<Tag> ();
}
