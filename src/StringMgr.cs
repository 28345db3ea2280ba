/*
 * Loads localized text once into a static table and serves names and descriptions by numeric code.
 * Init picks a file from the device language through DataManager, defaulting to English. It reads
 * the file line by line as code, name and description, and turns each '|' in the text fields into
 * a newline. GetName and GetDesc look codes up after Init has run; a missing code is reported to
 * the network manager and a placeholder string is returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public static class StringMgr 
{
	private class String 
    {
		public int 			m_nCode;
		public string       m_strName;
		public string       m_strDesc;
    }

    /// <summary>
    /// Shared by every caller and cleared at the start of each Init.
    /// </summary>
    private static Dictionary<int, String> m_mapStr = new Dictionary<int, String>();

	public static void Init() 
    {
		string sCountry = "English";
	    string phoneStr = Application.systemLanguage.ToString();
		ST<Util>.inst().Log("Nation-->" + phoneStr);

		NationData nationData = DataManager.Get_NationData_byPhoneStr( phoneStr );

	    if( nationData != null )
	    {
	        ST<Util>.inst().Log("id: " + nationData.Id + ", filename" + nationData.Nation_Iphone);
	        sCountry = nationData.Nation_Iphone;
	    }

		// 중복되는 것이 들어가므로 한번 리셋하고 다시 만든다.
     m_mapStr.Clear();

     // With sCountry set to English, this loads the resource attribute/all_string_smart_English.
     TextAsset ta = Resources.Load("attribute/all_string_smart_" + sCountry) as TextAsset;
     StringReader sr = new StringReader(ta.text);

        string line = sr.ReadLine();
     while (line != null) 
     {
        String st = new String();

        int i = 0;
        try
        {
           line = line.Trim();
           bool loop = true;

           while(loop)
           {
              int end = line.IndexOf(',');
              if (end < 0)
              {
                 end = line.Length;
                 loop = false;
              }

              switch (i)
              {
              case 0:
                 st.m_nCode = int.Parse(line.Substring(0, end));
                 break;
              case 1:
                 st.m_strName = Parsing(line.Substring(0, end));
                 break;
              case 2:
                 st.m_strDesc = Parsing(line.Substring(0, end));
                 break;
              }

              if (end != line.Length)
                 line = line.Remove(0, end + 1); 

              ++i;
           }
        }
        catch (System.Exception e)
        {
           // After a failed parse, the partly filled entry is still added; a blank line fails
           // int.Parse and so is stored under code 0 if that code is free.
           Debug.Log(i);
           Debug.Log(e.Message);
        }

        // For a duplicate code the first entry is kept and later ones are only logged.
        if (m_mapStr.ContainsKey(st.m_nCode))
        {
           Debug.Log("m_mapStr.ContainsKey:" + st.m_nCode);
        }
        else
        {
            m_mapStr.Add(st.m_nCode, st);
        }
        
        line = sr.ReadLine();
     }
	}

    /// <summary>
    /// 그램
    /// </summary>
    /// <returns></returns>
    public static string GetCoinString()
    {
        return GetName(70000008);
    }

    /// <summary>
    /// 다이아몬드
    /// </summary>
    /// <returns></returns>
    public static string GetCashString()
    {
        return GetName(70000009);
    }

	/// <summary>
	/// for stringmgr test
	/// </summary>
	/// <returns>name key</returns>
	/// <param name="_seq">Seq.</param>
	public static string GetName_test( int _seq )
	{
		// Returns the name at position _seq in dictionary enumeration order, or NNNNNN when _seq
		// is negative or not below the count.
		int seqCounter = 0;
		string str = "NNNNNN";
		
		foreach ( KeyValuePair<int, String> pair in m_mapStr )
		{
			if( seqCounter == _seq )
			{
				str = pair.Value.m_strName;
				break;
			}
			
			seqCounter++;
		}
		
		return str;
	}

	/// <summary>
	/// for stringmgr test
	/// </summary>
	/// <returns>name desc</returns>
	/// <param name="_seq">Seq.</param>
	public static string GetDesc_test( int _seq )
	{
		int seqCounter = 0;
		string str = "NNNNNN";
		
		foreach ( KeyValuePair<int, String> pair in m_mapStr )
		{
			if( seqCounter == _seq )
			{
				str = pair.Value.m_strDesc;
				break;
			}
			
			seqCounter++;
		}
		
		return str;
	}

    public static string GetName(int nCode)
    {
        if (!m_mapStr.ContainsKey(nCode))
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("GetName " + nCode);
            return "unknown Name";
        }

        return m_mapStr[nCode].m_strName;
    }

	 public static string GetDesc(int nCode) 
	 {
		 if (!m_mapStr.ContainsKey(nCode))
		 {
			 ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("GetDesc " + nCode);
			 return "unknown Desc";
		 }

		 return m_mapStr[nCode].m_strDesc;
	 }

	 /// <summary>
	 /// Splits on '|' and joins the pieces with newlines: a|b| becomes a\nb\n, and a string with no
	 /// '|' comes back unchanged.
	 /// </summary>
	 private static string Parsing(string str)
     {
		 string result = string.Empty;
		 
		 bool loop = true;
		 
		 while(loop)
		 {	    
			 int end = str.IndexOf('|');
			 
			 if (end < 0)
			 {
				 end = str.Length;
				 loop = false;
				 
                 result += str.Substring(0, end);
				 break;
			 }
			 
             result += str.Substring(0, end);
		     result += "\n";
			 
			 if (end != str.Length)
             {
				 str = str.Remove(0, end + 1);
			 }
		 }
		 
        return result;
	}
}
