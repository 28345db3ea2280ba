/*
 * When m_Path is set, Update starts a WWW download and polls it. On every frame after completion
 * it passes the text to DataParsing. DataParsing skips the header line, trims each remaining line
 * and strips comma-separated fields from the front while counting them. The count is reported only
 * in the log when a line throws.
 */
using UnityEngine;
using System;
using System.IO;


public class Parsing_csv : MonoBehaviour {

    public string m_Path = null;
    public WWW m_WWW = null;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_Path == string.Empty)
            return;

        // Created once and kept, so later frames only poll isDone on the same request.
        if(m_WWW == null)
            m_WWW = new WWW(m_Path);

        if (!m_WWW.isDone)
            return;
    
        DataParsing(m_WWW);
    }

	public void SetPath( string path ) {
		
	}
    private void SelfDestroy()
    {
        Destroy(this.gameObject);
    }

    private void DataParsing( WWW _w )
    {
        TextReader tr = new StringReader(_w.text);

        string str_line = null;
        str_line = tr.ReadLine();//첫줄 스킵
        str_line = tr.ReadLine();

        int iFindToken = 0 ;
        while (str_line != null)
        {
            bool LoopOut = true ;
            try{
                iFindToken = 0 ;
                str_line = str_line.Trim();
              while ( LoopOut )
            {
                int idx = str_line.IndexOf(',');
                // A missing comma (-1) or a leading comma (0) ends the line. "a,b,c" goes through
                // "b,c" and "c" to a count of 3, while ",a" stops at 1.
                if (idx <= 0)
                {
                    idx = str_line.Length;
                    LoopOut = false ;
                }

                if (idx != str_line.Length)
                {
                    str_line = str_line.Remove(0, idx + 1);
                }
                iFindToken++;

            }
            }
            catch(System.Exception e)
            {
                // A failing line logs the field count reached and its message, then parsing
                // continues with the next line.
                Debug.Log( iFindToken ) ;
                Debug.Log( e.Message ) ;
            }

            str_line = tr.ReadLine();
        }
    }
}
