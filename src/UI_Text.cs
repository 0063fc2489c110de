/*
 * Types event text into a UILabel one character at a time, or shows it all at once. TextRebuild
 * first wraps tagged targets in markup, TextLineSplit breaks the result at newlines, and
 * TextScroll appends each line's characters with a delay, consuming bracketed markup whole and
 * taking wait times from [w...] tags. text_completed is shared between the show methods and
 * TextScroll: while it is false the scroll continues, and once it is true the running scroll stops
 * at its next character. coroutine holds the current line's scroll so that a new show can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public class UI_Text : MonoBehaviour {
	public UILabel text_labels;
    /// <summary>
    /// Seconds between characters when no [w] tag is active.
    /// </summary>
    private float default_wait = 0.01f;
	public bool text_completed = true;
	public string text_gimmic {get;set;}
	public TextEvent now_event { get; set; }
	// コルーチン格納用
	public IEnumerator coroutine { get; set; }

	// 渡されたイベントの文章を一文字ずつ表示する
    public IEnumerator TextScrollShow(UILabel label, TextEvent text_event, int text_num) {
        
        List<string>temp_text = new List<string>();
        text_gimmic = "";
        string rebuild_text = TextRebuild(text_event.parameters[text_num]);
        temp_text = TextLineSplit(rebuild_text);
        
        label.text = "";
        text_completed = false;
        
        // コルーチンが実行中であれば終了する
        if (coroutine != null)
        {
         StopCoroutine(coroutine);
        }
        for (int i = 0; i < temp_text.Count; ++i)
        {
            coroutine = TextScroll(label, temp_text[i]);
            yield return StartCoroutine(coroutine);
            // Newlines are put back between lines but not after the last one, so "ab\ncd" is
            // rebuilt as "ab", "\n", "cd".
            if (i != temp_text.Count - 1)
            {
                label.text += "\n";
            }
        }
        text_completed = true;
        yield break;
    }

    // 渡されたイベントの文章を一度に表示する
    public void TextSkipShow(UILabel label, TextEvent text_event, int text_num) {
        
        List<string>temp_text = new List<string>();
        text_gimmic = "";
        // With skip set, [w...] tags are not inserted, so only the other markup reaches the label.
        string rebuild_text = TextRebuild(text_event.parameters[text_num], true);

        label.text = "";
        text_completed = false;
        
        // コルーチンが実行中であれば終了する
        StopCoroutine(coroutine);
        label.text = rebuild_text;
		text_completed = true;
    }

    /// <summary>
    /// タグを文章追加
    /// </summary>
    /// <param name="param">Parameter.</param>
    private string TextRebuild(TextParameter param, bool skip = false)
    {
        string temp_text = param.text;
        string presplit = "";
        string postsplit = "";
		List<string> replacetxt = new List<string>();
		List<string> texttxt = new List<string>();
        for (int i = 0; i < param.tags.Count; ++i)
        {
            // A target "a/b" wraps the part a and substitutes it inside the phrase b; without a
            // slash, both parts are the whole target. Example: target "red/the red car" with
            // tag_code "[ff0000]" yields "the [ff0000]red[-] car", which later replaces every "the
            // red car" in the text.
            if (param.tags[i].target.Contains("/"))
            {
                int split_index = param.tags[i].target.IndexOf("/");
                presplit = param.tags[i].target.Substring(0, split_index);
                postsplit = param.tags[i].target.Substring(split_index + 1);
            }
            else
            {
                presplit = param.tags[i].target;
                postsplit = param.tags[i].target;
            }
            // A tag_code with no bracket is not markup. It is stored in text_gimmic, and a later
            // such tag overwrites an earlier one.
            if (!param.tags[i].tag_code.Contains("["))
            {
                text_gimmic = param.tags[i].tag_code;
            }
            else if (param.tags[i].tag_code.Contains("[w"))
            {
                
                if (!skip) {
                    string rebuild_txt = presplit.Insert(0, param.tags[i].tag_code);
                    rebuild_txt = rebuild_txt.Insert(rebuild_txt.Length, "[/w]");
                    replacetxt.Add(postsplit.Replace(presplit, rebuild_txt));
                    texttxt.Add(postsplit);
                }
                
            }
			else
			{
				string rebuild_txt = presplit.Insert(0, param.tags[i].tag_code);
				rebuild_txt = rebuild_txt.Insert(rebuild_txt.Length, "[-]");
			replacetxt.Add(postsplit.Replace(presplit, rebuild_txt));
			texttxt.Add(postsplit);

            }
        }
		// Replacements run only after all tags are built, in tag order, each on the text already
		// changed by the earlier ones.
		for (int i = 0; i < replacetxt.Count; ++i)
		{
			if (replacetxt.Count != 0)
			{
				temp_text = temp_text.Replace(texttxt[i], replacetxt[i]);
			}
		}
        return temp_text;
    }

    /// <summary>
    /// 文章の改行リストを生成する
    /// </summary>
    /// <returns>The line split.</returns>
    /// <param name="sprit_text">Sprit_text.</param>
    private List<string> TextLineSplit(string sprit_text)
    {
        List<string> text_array = new List<string>();

        // Always returns at least one entry: an empty string gives [""], and a trailing newline
        // gives a final empty entry.
        while (sprit_text.IndexOf("\n") != -1)
        {
            int index = sprit_text.IndexOf("\n");
            text_array.Add(sprit_text.Substring(0, index));
            sprit_text = sprit_text.Remove(0, index + 1);
        }
        text_array.Add(sprit_text.Substring(0, sprit_text.Length));
        return text_array;
    }
    
    /// <summary>
    /// 文章をスクロールさせる
    /// </summary>
    /// <returns>The scroll.</returns>
    /// <param name="label">Label.</param>
    /// <param name="scroll_text">Scroll_text.</param>
    private IEnumerator TextScroll(UILabel label, string scroll_text)
    {
        float wait_time = default_wait;
        for (int i = 0; i < scroll_text.Length; ++i)
        {
            if (!text_completed)
            {
                // A bracket with a closing ] later in the line is consumed as one tag without
                // waiting, and i jumps to its ].
                if (scroll_text[i] == '[' && scroll_text.IndexOf(']', i) >= 0)
                {
                string temp_text = scroll_text.Remove(0, i);
                string add_text = temp_text.Substring(0, temp_text.IndexOf("]") + 1);
                i += add_text.Length - 1;
                if (add_text.Contains("[w"))
                {
                    // Keeps only digits and dots, so "[w0.05]" parses as 0.05 seconds per
                    // character. If parsing fails, TryParse sets wait_time to 0.
                    Regex regex = new Regex("[^0-9.]");
                    float.TryParse(regex.Replace(add_text, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out wait_time);
                }
                else if (add_text.Contains("[/w"))
                {
                    wait_time = default_wait;
                }
                else
                {
                    // Other tags are appended whole, so the markup never appears in the label
                    // character by character.
                    label.text += add_text;
                }
                    continue;
                }
                label.text += scroll_text[i];
                yield return new WaitForSeconds(wait_time);

            }
            else
            {
                break;
            }
        }
        yield break;
    }
}
