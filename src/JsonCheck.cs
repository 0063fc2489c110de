/*
 * Fetches a comma-separated list of flags from a server inside a Unity coroutine and keeps the
 * non-empty pieces in a static list exposed through Data. IRequestWWW has to be run as a
 * coroutine. It resets IsError, sends the request, and hands a non-empty 200 response body to
 * StringShaping. Every failure path sets IsError and logs instead of throwing, so Data and IsError
 * should be read after the coroutine ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AdExtension;
using UnityEngine.Networking;

/// <summary>
/// HOST/json/jsoncheck.phpから取得したjsonの解析
/// </summary>
public class JsonCheck 
{
    /// <summary>
    /// Shared by all callers and refilled only after a successful parse, so a failed request leaves
    /// the previous flags in place.
    /// </summary>
    private static List<string> jsonreads = new List<string>();
    public JsonCheck() { }

    /// <summary>
    /// サーバーから取得したフラグ一覧
    /// </summary>
    public static List<string> Data
    {
        // Returns the live list itself, so callers see later refills and can change its contents.
        get { return jsonreads; }
    }

    /// <summary>
    /// サーバー取得に失敗したかどうか
    /// </summary>
    public static bool IsError { get; private set; }

    /// <summary>
    /// 広告チェック用json取得関数
    /// </summary>
    public static IEnumerator IRequestWWW()
    {
        // Reset first so a failure from an earlier run does not carry over.
        IsError = false;
        string version = "103";
        string os = "android";
        string adcheck_url = "https://" + "game-studio.example/" + "phantom" + "/json/jsoncheck.php?version=" + version + "&os=" + os;
        using (UnityWebRequest request = UnityWebRequest.Get(adcheck_url))
        {
            // Suspends the coroutine until the request completes.
            yield return request.Send();

            if (request.isError)
            {
                IsError = true;
                string error = AdExtensions.StringBuild(adcheck_url, "\n", request.responseCode, " :", request.error);
                AdDebug.LogWarning(error);
            }
            else if (request.responseCode == 200)
            {
                string json = request.downloadHandler.text;
                if (!string.IsNullOrEmpty(json))
                {
                    try
                    {
                        AdDebug.LogFormat("CheckAds: {0}", json);
                        // Exceptions from parsing are caught here, so the coroutine still finishes
                        // with IsError set.
                        StringShaping(json);
                    }
                    catch (Exception e)
                    {
                        IsError = true;
                        AdDebug.LogException(e);
                    }
                }
                else
                {
                    IsError = true;
                    string error = AdExtensions.StringBuild(adcheck_url, ": File To Empty!!");
                    AdDebug.LogError(error);
                }
            }
            else
            {
                IsError = true;
                string error = AdExtensions.StringBuild(adcheck_url, "----->", request.responseCode);
                AdDebug.LogError(error);
            }
        }
        yield return null;
    }

    /// <summary>
    /// json解析
    /// </summary>
    private static void StringShaping(string value)
    {
        List<string> texts = new List<string>();
        // The body is only split on commas, not parsed as JSON: "a,,b," gives "a","","b","" and
        // keeps just "a" and "b".
        string[] data = value.Split(',');
        for (int i = 0; i < data.Length; i++)
        {
            if (!string.IsNullOrEmpty(data[i]))
            {
                texts.Add(data[i]);
            }
        }
        // The old flags are dropped only once the new pieces are already collected.
        jsonreads.Clear();
        for (int i = 0; i < texts.Count; i++)
        {
            jsonreads.Add(texts[i]);
            // Index i matches because jsonreads was just cleared.
            AdDebug.LogFormat("JsonCheck Ads: {0}", jsonreads[i]);
        }
    }
}
