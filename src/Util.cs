using System;
using System.IO;
using UnityEngine;
using System.Text;


public class Util : MonoBehaviour
{
    public bool IsDebug = false;

    public bool IsUsingMap      = false;
    public uint DebugingMapCode = 50500090u;
    public int  DebugingBombCode = 0;
    
    public bool IsLoging  = true;
    public bool IsLogToScreen = false;
    public bool IsLogToFile   = true;
    bool m_IsOpendLogFile = false;

    private string m_fileName      = string.Empty;
    private string m_directoryPath = string.Empty;
    private string m_filePath      = string.Empty;

    public bool IsTest = true;
    //-------------------------변수선언 끝!--------------------
    public static bool IsDebugStatic = false;

    /// <summary>
    /// The same shared instance as ST<Util>.inst(), for the network code that calls it this way.
    /// </summary>
    public static Util inst()
    {
        return ST<Util>.inst();
    }

    //---------------------------------Func : SetUtil
    public void SetUtil(ref Util _pUtil)
    {
        IsDebug = _pUtil.IsDebug;

        IsUsingMap = _pUtil.IsUsingMap;
        DebugingMapCode = _pUtil.DebugingMapCode;
        DebugingBombCode = _pUtil.DebugingBombCode;

        IsLoging = _pUtil.IsLoging;
        IsLogToFile = false;
        IsLogToScreen = false;
    }

    public void ToggleDebugingMode()
    {
        IsDebug = !IsDebug;
    }

    public void SetFilePath(ref string directoryPath, ref string filePath)
    {
        #region :: Editor :
        if (Application.isEditor)
        {
            directoryPath = Application.dataPath + "/PPZ";
            filePath = Application.dataPath + "/PPZ/";
            return;

        }
        #endregion

        #region :: AOS
        if (Application.platform == RuntimePlatform.Android)
        {
            directoryPath = "/sdcard/PPZ";
            filePath      = "/sdcard/PPZ/";
        }
        #endregion

        #region :: PC
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            directoryPath = Application.dataPath + "/PPZ";
            filePath      = Application.dataPath + "/PPZ/";
        }
        #endregion

        #region :: IPhone
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            directoryPath = GetiPhoneDocumentsPath();
            filePath      = GetiPhoneDocumentsPath() + "/";
        }
        #endregion
    }

    public void LogFileOpen()
    {
        if (m_IsOpendLogFile == true)
            return;

        if (Application.isEditor) return;

        SetFilePath(ref m_directoryPath, ref m_filePath);
        DateTime curTime = DateTime.Now;
        m_fileName = curTime.Year + "_" + curTime.Month + "_" + curTime.Day + "_" + curTime.Hour + "_" + curTime.Minute + "_" + curTime.Second + ".txt"; 

        if (false == System.IO.Directory.Exists(m_directoryPath) )
        {
            System.IO.Directory.CreateDirectory(m_directoryPath);
        }

        m_IsOpendLogFile = true;
    }

    public void LogAddTime(object _String)
    {

        string AddTimeString = string.Empty;
        DateTime curTime = DateTime.Now;
        AddTimeString = System.String.Format("[{0:00}/{1:00} | {2:00}:{3:00}:{4:00} -> {5} "
                , curTime.Month
                , curTime.Day
              , curTime.Hour
              , curTime.Minute
              , curTime.Second
              , _String);


        Log(_String);
    }

    public void Log(object _String)
    {
        if (IsLoging == false)
            return;

        DateTime curTime = DateTime.Now;
        string strLog = System.String.Format("[{0:00}/{1:00} | {2:00}:{3:00}:{4:00}] :: {5} ",
                                           curTime.Month
                                         , curTime.Day
                                         , curTime.Hour
                                         , curTime.Minute
                                         , curTime.Second
                                         , _String);

        Debug.Log( strLog );

        if ( IsLogToScreen )
            DebugMessageMgr.Log( strLog );

        if (IsLogToFile == true)
        {
            if (m_IsOpendLogFile == false)
            {
                LogFileOpen();
            }

            StreamWriter m_writer = null;
            try
            {
                m_writer = new StreamWriter(m_filePath + m_fileName, true, System.Text.Encoding.Unicode);
                m_writer.AutoFlush = true;
                m_writer.WriteLine(strLog);
            }
            catch (System.Exception e)
            {
                Debug.Log("[ IO Exception Log ] " + e.ToString());
            }
            finally
            {
                if (m_writer != null)
                    m_writer.Close();
            }
        }

    }

    public string makeLogString(string str, POINT _pt)
    {
        return ("G5_Log_" + str + " yx :" + _pt.m_Height + "," + _pt.m_Width);
    }

    public string makeLogString(string str, Vector3 _pt)
    {
        return ("G5_Log_" + str + " xyz :" + _pt.x + ", " + _pt.y + ", " + _pt.z);
    }

#if UNITY_IPHONE
    #region :: Func : GetiPhoneDocumentsPath

    public string GetiPhoneDocumentsPath()
    {
        return Application.dataPath;
    }
    #endregion
#else
    public string GetiPhoneDocumentsPath()
    {
        return Application.dataPath;
    }
#endif

    #region ::  네트워크 통신 함수
    public bool IsWIFI()
    {
        bool bRet = false;

        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork)
            bRet = true;

        return bRet;
    }


    public bool Is3G()
    {
        bool bRet = false;

        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork)
            bRet = true;

        return bRet;
    }

    public bool Is_3G_or_WIFI()
    {
        bool bRet = true;
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
            bRet = false;

        return bRet;
    }
    #endregion

    public bool IsAvailableName(string _str)
    {
        char[] cArray = _str.ToCharArray();
        byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(_str);
        byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_str);
        byte[] unicodeBytes = System.Text.Encoding.ASCII.GetBytes(_str);
        Debug.Log("UTF-8  Bytes: " + System.BitConverter.ToString(utf8Bytes));
        Debug.Log("ASCII  Bytes: " + System.BitConverter.ToString(unicodeBytes));
        string s_u = System.Text.Encoding.UTF8.GetString(utf8Bytes);
        string s_byByte = System.Text.Encoding.ASCII.GetString(unicodeBytes);
        Debug.Log("UTF-8 ---->: " + s_u + ", length " + s_u.Length);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s_u);
        foreach (byte v in bytes)
            Debug.Log(s_u + " -> " + v);

        Debug.Log("ASCII  ---->: " + s_byByte + ", length " + s_byByte.Length);

        bytes = System.Text.Encoding.ASCII.GetBytes(s_byByte);
        foreach (byte v in bytes)
            Debug.Log(s_byByte + " -> " + v);

        return false;
    }

    public void __Packet_Log(ushort _PTCL, bool _IsSend)
    {
        if(IsLoging == false)
            return;

        if (_PTCL == 20152 ||
            _PTCL == 20153 ||

            _PTCL == 20056 ||
			_PTCL == 20057
			)
        {
            return;
        }




        string strPTCL;

        if ( _IsSend )
            strPTCL  = "---->>  ";
        else
            strPTCL  = "<<----  ";

		if (20000 > _PTCL )
		{
			strPTCL += (TALTETIA_ROUTING_PROTOCOL)_PTCL;
		}
		else
		{
			strPTCL += (TALTETIA_GAME_PROTOCOL)_PTCL;
		}

		LogAddTime(strPTCL);
    }
	public static bool IsNumeric(string value)
	{
		foreach (char c in value)
		{
			if (!Char.IsDigit(c))
				return false;
		}
		
		return true;
	}


    public void Reset()
    {
        Loading_Img.OffAll(67);
        ST<FriendList>.inst().Clear();
        ST<G5_GuideMgr>.inst().G5_guide_ui_bt_end();
        KeepAliveEventor.Clear() ;
        KeepAliver.Quit("HspUtil reset");

        GlobalMyInfo.ResetData();
        GlobalMyInfo.Initiailize_MultiProperty();
        GlobalMyInfo.Delete();
        ST<SaveMgr>.inst().Delete();

        G5_Global.IsOpenedNotice = false ;

        GlobalMyInfo.m_NickName = GlobalMyInfo.DefaultNickName;
        GlobalMyInfo.m_MemberNo = 0L;

        ST<G5_NetMgr>.inst().mCurEmbPage = 0;

        //네트워크 초기화
        ST<G5_NetMgr>.inst().DisConnectRoutServer(16);
        ST<G5_NetMgr>.inst().DisConnectGameServer(14);
    }

    public enum eAsciiType
    {
        Number = 0,
        Eng_Upper,
        Eng_Lower,
        Korean,
        Etc
        
    }

	
    public void Reset_n_PopUp_n_MoveLoginScene(bool _b)
    {
        Reset();
        ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(11);
        G5_OneLobby.inst.CallBack_Move_Scene_Login_SetState_LoginFailed( true );
        GlobalPopup.Just_ShutDown();
        GlobalPopup.Popup(70000149);
    }
}
