/*
 * Shows an ad web page inside the screen area covered by an NGUI sprite. Awake hides the frame,
 * reads a display rate and a package name from PlayerPrefs, and attaches an install checker and a
 * WebViewObject. EnableDisplay decides whether the ad shows; if so, it fits the web view to the
 * sprite and loads the page, which sets isinit. Display and Close act only after that.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

using NGUIExtension;

public class NGUIActPackage : MonoBehaviour
{

    [SerializeField]
    GameObject frame;

    [SerializeField]
    UIBasicSprite sprite;

    public delegate void UniWebComplete(bool success);

    bool view_stat;
    bool autoshow;
    int rate;
    string installed;

    InstallCheckPlugin ic;

    WebViewObject webviewobj;
    UniWebView uniwebview;

    string errmessage;

    Collider2D spritecoll2d;

    bool isinit;
    /// <summary>
    /// 広告ページを呼び出すことに成功した場合の処理
    /// </summary>
    public UniWebComplete OnUniWebComplete;

    UniWebViewEdgeInsets insets;

    /// <summary>
    /// Reading reports only the frame's state, while writing toggles both the frame and the web
    /// view so they stay in step.
    /// </summary>
    public bool ViewStat
    {
        get
        {
            return this.frame.activeSelf;
        }
        set
        {
            this.frame.SetActive(value);
            if (webviewobj != null)
                webviewobj.SetVisibility(value);
        }
    }

    void Awake()
    {
        errmessage = string.Empty;

        if (this.frame.activeSelf)
            this.frame.SetActive(false);

        rate = PlayerPrefs.GetInt("actadrate", 10);
        installed = PlayerPrefs.GetString("actadpackage", string.Empty);

        ic = this.gameObject.AddComponent<InstallCheckPlugin>();
        spritecoll2d = sprite.GetComponent<Collider2D>();

        if (webviewobj == null)
        {
            webviewobj = this.gameObject.AddComponent<WebViewObject>();
            webviewobj.Init((msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }
    }

    void Start()
    {
    }

    public bool EnableDisplay()
    {
        // Random.Range with ints excludes the upper bound, so it yields 1 to 9. With the default
        // rate of 10 this check always passes; a rate of 5 passes for 1 to 4, four times in nine.
        if (AdUtility.IsAd && !ic.isInstalled(installed) && UnityEngine.Random.Range(1, 10) < rate)
        {
            SetUniWebViewMargin();
            Debug.Log("ActAd: Display OK");
            return true;
        }
        Debug.Log("ActAd: dont Displayed");
        spritecoll2d.enabled = false;
        return false;
    }

    public void Display()
    {
        if (!isinit)
        {
            AdExtension.AdDebug.LogWarning("ActPackage--->Init Err!!");
            return;
        }
        Debug.Log("ActPackage--->Display start!!!!!!!");
        ViewStat = true;
    }

    public void Close()
    {
        if (!isinit)
        {
            AdExtension.AdDebug.LogWarning("ActPackage--->Init Err!!");
            return;
        }
        Debug.Log("ActPackage--->Close start!!!!!!!");
        ViewStat = false;
    }

    void SetUniWebViewMargin()
    {
        // The collider's world bounds become screen pixels and then distances from each edge. On a
        // 1080x1920 screen with min (100, 200) and max (980, 1700), the margins are left 100,
        // bottom 200, right 100 and top 220.
        Vector3 min = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min);
        Vector3 max = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max);

        int left = (int)min.x;
        int bottom = (int)min.y;
        int right = Screen.width - (int)max.x;
        int top = Screen.height - (int)max.y;

        spritecoll2d.enabled = false;

        webviewobj.SetMargins(left, top, right, bottom);

        try
        {
            // If this throws, isinit stays false, so later Display and Close calls only log a
            // warning.
            webviewobj.LoadURLWithData(GetAccessURL());
            isinit = true;
        }
        catch (System.Exception)
        {
            isinit = false;
        }
    }

    string GetAccessURL()
    {
        string fid = string.Empty;

        fid = "10227";

        string uuid = Crypt.Decrypt(PlayerPrefs.GetString("クッキー"));
        // The trailing slash is trimmed before "phantom" is removed, so a base ending in that
        // segment keeps the slash in front of it for the path.
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL.TrimEnd('/').Replace("phantom", string.Empty),
                                                                                              "api/escape/actpackage.php?fid=",
                                                                                              fid,
                                                                                              "&os=android",
                                                                                              "&version=103&unique_id=",
                                                                                              uuid);
        Debug.Log("ActWebViewURL------>URL：" + url);
        return url;
    }

    public void LoadUniWebView()
    {
        // Unlike Display, this shows the view without checking isinit.
        ViewStat = true;
    }

    public void Reload()
    {

    }
}
