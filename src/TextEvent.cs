/*
 * Writes the dialogue lines in parameters to a text file named after event_name in the data
 * folder, run from the inspector context menu.
 */
using System.Collections.Generic;

using UnityEngine;
using System.IO;

public class TextEvent : ScriptableObject
{

    public string event_name;

    public bool text_log;


    public List<TextParameter> parameters = new List<TextParameter>();


    [ContextMenu("TextExport")]
    public void TextExport()
    {

        // Passing false overwrites the file, so each export replaces the earlier one.
        StreamWriter tw = new StreamWriter(Application.dataPath + "/" + event_name + ".txt", false);


        string text = string.Empty;

        for (int i = 0; i < parameters.Count; i++)
        {
            string character_label = parameters[i].character.ToString();
            string words = parameters[i].text;

            // A Null character adds four newlines as a break. Any other entry becomes
            // "A:\nwords\n\n" for a label A.
            if (parameters[i].character == TextParameter.Character.Null)
            {
                text += "\n\n\n\n";
			}else
				text += character_label + ":\n" + words + "\n\n";

        }

        tw.WriteLine(text);
        tw.Flush();
        tw.Close();
    }
}
