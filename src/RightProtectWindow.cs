/*
 * Paged notice window: the localized notice text is split into pages of at most wordnum characters
 * and shown one page at a time with left and right buttons. Initialization reads the page limit,
 * splits the text, shows the first page and sets the arrow buttons. The arrow handlers keep
 * cur_page and button visibility in step. Confirming saves JpGameLoginWindow.KEY_COPYRIGHT and
 * closes the window. The other button either opens a policy link or shows an apology prompt whose
 * callback reopens this window.
 */
using UnityEngine;
using System.Collections.Generic;

public class RightProtectWindow : BaseWindowWrapper<RightProtectWindow>
{
    /// <summary>
    /// Replaced during initialization by RuleContentLimit, which is read with 2000 passed as the
    /// fallback.
    /// </summary>
    int wordnum = 2000;//可以自定义的
    List<string> pages = new List<string>();//页码转换的数组
    int page_count;//页数
    int cur_page = 0;//当前页码

    private UILabel label;
    private UIButtonEx btn_L;
    private UIButtonEx btn_R;
    private string fullText;
    private string textGet;

    private UIPanel thisPanel;
    private float thisPanelY;

    /// <summary>
    /// Starts false, so the left arrow is hidden on the first page.
    /// </summary>
    private bool view = false;
    private UILabelEx policy;

    private void Substr(int cur_page)
    {
        // Slices by fixed character counts, and the last page takes the remainder. For example,
        // with 4500 characters, a limit of 2000 and 3 pages, page 2 takes 500 characters starting
        // at 4000.
        int currentWordNum = wordnum;
        if (cur_page == page_count - 1)
        {
            currentWordNum = fullText.Length - wordnum * cur_page;
        }
        textGet = fullText.Substring(wordnum * cur_page, currentWordNum);
        label.text = textGet;

    }

    private void Substr()
    {
        // Splits on spaces and packs whole words while the page plus a space plus the next word
        // still fits. A word longer than wordnum still ends up on a page of its own.
        string[] array = fullText.Split(' ');

        string curStr = string.Empty;
        string lastStr = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            if (curStr.Length + array[i].Length + 1 > wordnum)
            {

                // On overflow, NGUI wraps the page to find its last rendered line. If that line
                // does not end a sentence and, joined with the next word, still fits on one line,
                // it moves to the next page.
                lastStr = getLastString(curStr);
                if (!string.IsNullOrEmpty(lastStr) && getStrs(lastStr + array[i]).Length == 1)
                {
                    curStr = curStr.Remove(curStr.Length - lastStr.Length);
                }
                else
                {
                    lastStr = string.Empty;
                }
                pages.Add(curStr);
                curStr = string.IsNullOrEmpty(lastStr) ? array[i] : lastStr + " " + array[i];
            }
            else
            {
                if (i == 0)
                {
                    curStr = array[i];
                }
                else
                {
                    curStr = string.Format("{0} {1}", curStr, array[i]);
                }
            }
        }
        // Adds the final partial page. Empty notice text produces no pages.
        if (curStr.Length > 0)
            pages.Add(curStr);
    }

    private string[] getStrs(string str)
    {
        // Measures by writing into the shared label, leaving the label text set to str.
        label.text = str;
        label.UpdateNGUIText();
        string lines;
        NGUIText.WrapText(label.text, out lines);
        var strs = lines.Split('\n');

        return strs;
    }

    private string getLastString(string str)
    {
        var arr = getStrs(str);
        var lastStr = arr[arr.Length - 1];
        // A line ending in a period or semicolon counts as finished and never moves to the next
        // page.
        if (lastStr.EndsWith(".") || lastStr.EndsWith(";"))
            lastStr = string.Empty;
        return lastStr;
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        UIButtonEx ret = uiPrefab.GetChildControl<UIButtonEx>("Btn_Sure");
        EventDelegate.Set(ret.onClick, OnSureBtn);

        UIButtonEx del = uiPrefab.GetChildControl<UIButtonEx>("Btn_No");
        EventDelegate.Set(del.onClick, OnCancelBtn);

        btn_L = uiPrefab.GetChildControl<UIButtonEx>("Btn_L");
        EventDelegate.Set(btn_L.onClick, OnLeftBtn);

        btn_R = uiPrefab.GetChildControl<UIButtonEx>("Btn_R");
        EventDelegate.Set(btn_R.onClick, OnRightBtn);

        label = uiPrefab.GetChildControl<UILabel>("UISv_Rule/Panel/UIGrid/Lbl_Content");
        thisPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Rule/Panel");
        thisPanelY = thisPanel.transform.localPosition.y;

        fullText = GameMessage.GetLang("$JP_COPYRIGHT_NOTICE");

        // The limit must be set before Substr, which reads it.
        wordnum = RefGeneral.GetIntValue("RuleContentLimit", 2000);
        Substr();

        page_count = pages.Count;
        // With no pages, the label is left as it is.
        if (page_count > 0)
        {
            label.text = pages[cur_page];
        }

        btn_L.gameObject.SetActive(view);
        btn_R.gameObject.SetActive(page_count > 1);

        // The right arrow is forced on even for a single page; OnRightBtn then does nothing on the
        // last page.
        if (PluginSingleton<VersionMgr>.Instance.ruRightProtect)
        {
            btn_R.gameObject.SetActive(true);
            policy = uiPrefab.GetChildControl<UILabelEx>("Btn_No/Lbl_Content");
            policy.text = "$Win_PlayerDetial_Policy";
        }
    }

    private void OnSureBtn()
    {
        LocalSave.SetBool(JpGameLoginWindow.KEY_COPYRIGHT, true);
        DoClose();
    }

    private void OnCancelBtn()
    {
        if (PluginSingleton<VersionMgr>.Instance.ruRightProtect)
        {
            Application.OpenURL(GameMessage.GetLang("PrivacyPolicy"));
        }
        else
        {
            // The prompt's callback reopens this window, and the window closes now.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("JP_COPYRIGHT_SORRY"),
                    DoOpen);
            DoClose();
        }
    }

    private void OnLeftBtn()
    {
        // The scroll resets before the bounds check, so it happens even on the first page.
        thisPanel.GetComponent<UIScrollViewEx>().ResetPosition();
        if (cur_page > 0)
        {
            if (!view)
            {
                view = true;
                btn_R.gameObject.SetActive(view);
            }
            cur_page--;
            label.text = pages[cur_page];
            if (cur_page == 0)
            {
                view = false;
                btn_L.gameObject.SetActive(view);
            }
        }
    }

    private void OnRightBtn()
    {
        thisPanel.GetComponent<UIScrollViewEx>().ResetPosition();
        // Trace with 3 pages: right shows the left arrow and moves to page 1; right again reaches
        // page 2 and hides the right arrow. Going left then shows the right arrow again, and
        // reaching page 0 hides the left arrow.
        if (cur_page < page_count - 1)
        {
            if (!view)
            {
                view = true;
                btn_L.gameObject.SetActive(view);
            }

            cur_page++;
            label.text = pages[cur_page];
            if (cur_page == page_count - 1)
            {
                view = false;
                btn_R.gameObject.SetActive(view);
            }
        }
    }
}
