/*
 * On-screen log. Add appends text to a static list shared by all instances, and OnGUI of any
 * attached instance draws the entries top-down, advancing 14 pixels per line. Add drops the oldest
 * entries while the total line count reaches the screen's capacity.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrLog : MonoBehaviour
{
    private static List<Node> mLogs =  new List<Node>();
    private static int mLineCount;            // 화면에 표시될 줄수.

    private static int mLineDist = 14;        // 글씨 간격.
    private static GUIStyle mStyle = new GUIStyle();    // 텍스트 설정.

    public static void Add(object _p)
    {
        Node node = new Node();
        node.str = _p.ToString();
        node.nLineCount = 1;

        // Lines are counted by newline characters; "a\nb" counts as 2.
        for (int i = 0; i < node.str.Length; ++i)
            if (node.str[i] == '\n')
                node.nLineCount++;

        mLogs.Add(node);
        mLineCount += node.nLineCount;

        // With a screen height of 740, the capacity is (740 - 100) / 14 = 45. Trimming while the
        // count is at least 45 keeps at most 44 lines, and an entry taller than that is removed
        // along with all the others.
        int viewMaxLine = (Screen.height - 100) / mLineDist;

        while ((mLogs.Count != 0 && mLineCount >= viewMaxLine))
        {
            mLineCount -= mLogs[0].nLineCount;
            mLogs.RemoveAt(0);
        }
    }

    private void OnGUI()
    {
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        for (int i = 0; i < mLogs.Count; ++i)
        {
            Node node = mLogs[i];
            GUI.Label(rect, node.str, mStyle);
            rect.y += mLineDist * node.nLineCount;
        }
    }

    /// <summary>
    /// Every construction rewrites the shared static style, setting magenta bold text clipped at
    /// the label edge.
    /// </summary>
    public ScrLog()//Text 스타일 설정.
    {
        // 문장이 길면 잘라낸다.
        mStyle.clipping = TextClipping.Clip;
        mStyle.normal.textColor = new Color(1, 0, 1);
        mStyle.fontStyle = FontStyle.Bold;
    }

    private class Node
    {
        public string str;
        public int nLineCount;
    }

}
