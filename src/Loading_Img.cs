/*
 * Shows one shared loading prefab while the per-frame update works through a list of pending
 * entries, each with a callback and a timer. Each On overload activates the prefab if it is hidden
 * and appends an entry. Timed entries fire once when their countdown ends and are then removed,
 * while unlimited entries fire on the first update and stay until Off_TargetType or OffAll removes
 * them. When the list empties, update runs the one quit callback stored by LastQuitFunc and hides
 * the prefab. Off_DisconnectServer hides without running that callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingData
{
    public LoadingData()
    {
    }

    public enum eLoadTargetType	: int
    {
        LTT_NONE                     = 0,
        LTT_ADV_MAP_LOAD             ,/** < 어드벤처 맵 로드할때 */
        LTT_SEND_PACKET                ,/** < 패킷보내고 대기 */
        LTT_GAME_CONNECTION             ,/** < 서버접속시 */
        MAX_LTT = 16,
    }
}

/// <summary>
/// One pending entry: the On overloads set at most one of the three callbacks, _fTime counts down
/// for timed entries but up for unlimited ones, and _eType is nonzero only for entries from
/// On_TargetType.
/// </summary>
public class CFunction_For_ShowImg
{
    public int _Value;
    public float _fTime;
    public bool _bUnLimit;
    public byte _eType;
    public CallBackAfterLoading pCallBack;
    public G5_OneLobby.E_LOBBY_TYPE _Value2;

    public SetCurSceneAfterLoading pCallBack2;

    public CallBackAfterLoading2 pCallBack3;

    public CFunction_For_ShowImg()
    {
        pCallBack = null;
        pCallBack2 = null;
        pCallBack3 = null;
        _eType = 0;
        _Value = 0;
        _fTime = 0f;
        _bUnLimit = false;
    }
}

public static class Loading_Img
{
    public enum eImgType
    {
        Ball
        ,Loading
        ,Connecting
    };

    /// <summary>
    /// Caller ids for OffAll, which only logs them.
    /// </summary>
    public static class G5_eLock
    {
        public const byte SERVER_TIME_WAIT = 68;
    }

    /// <summary>
    /// Created once and afterwards only activated and deactivated, so the image type given at first
    /// creation is reused by later calls whatever type they pass.
    /// </summary>
    static GameObject m_pLoading = null;

    static bool m_bShow = false;

    static List<CFunction_For_ShowImg> m_FuncList = new List<CFunction_For_ShowImg>();

    static CFunction_For_ShowImg m_QuitFunc = null;

    static void CreateLoadingPrefab(eImgType _ImgType)
    {
        if (m_pLoading == null)
        {
            switch (_ImgType)
            {
                case eImgType.Ball:
                    m_pLoading = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "com_spin1");
                    break;

                case eImgType.Loading:
                    m_pLoading = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "com_loading");
                    break;

                case eImgType.Connecting:
                    m_pLoading = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "com_connecting");
                    break;
            }
        }

        m_pLoading.SetActiveRecursively(true);
    }

    /// <summary>
    /// Only the first call is kept; later ones are ignored until RunQuitFunc or Hide clears the
    /// slot.
    /// </summary>
    public static void LastQuitFunc(CallBackAfterLoading _pCallBack, int _Value)
    {
        if (m_QuitFunc == null)
        {
            m_QuitFunc = new CFunction_For_ShowImg();
            m_QuitFunc._Value = _Value;
            m_QuitFunc.pCallBack = _pCallBack;
        }
    }

    public static void On(SetCurSceneAfterLoading _pCallBack, G5_OneLobby.E_LOBBY_TYPE _Value, eImgType _ImgType)
    {
        if (m_bShow == false)
        {
            m_bShow = true;
            CreateLoadingPrefab(_ImgType);
        }

        CFunction_For_ShowImg _CallBack = new CFunction_For_ShowImg();
        _CallBack._Value2 = _Value;
        _CallBack.pCallBack2 = _pCallBack;
        _CallBack._fTime = (0.5f);
        m_FuncList.Add(_CallBack);
    }

    public static void On(SetCurSceneAfterLoading _pCallBack, G5_OneLobby.E_LOBBY_TYPE _Value)
    {
        if (m_bShow == false)
        {
            m_bShow = true;
            CreateLoadingPrefab(eImgType.Ball);
        }

        CFunction_For_ShowImg _CallBack = new CFunction_For_ShowImg();
        _CallBack._Value2 = _Value;
        _CallBack.pCallBack2 = _pCallBack;
        _CallBack._fTime = (0.5f);
        m_FuncList.Add(_CallBack);
    }

    public static void On(CallBackAfterLoading _pCallBack, int _Value)
    {
        if (m_bShow == false)
        {
            m_bShow = true;
            CreateLoadingPrefab(eImgType.Ball);
        }

        CFunction_For_ShowImg _CallBack = new CFunction_For_ShowImg();
        _CallBack._Value = _Value;
        _CallBack.pCallBack = _pCallBack;
        _CallBack._fTime = (0.5f);
        m_FuncList.Add(_CallBack);
    }

    public static void On_Unlimit(byte btCaller)
    {
        // The entry has no callback and an _eType of 0, so it stays until OffAll, Off_TargetType
        // with LTT_NONE, or its counter passing 6000 seconds.
        On(btCaller, null, eImgType.Ball, 0f, true);
    }

    public static void On(byte btCaller, CallBackAfterLoading2 _pCallBack, eImgType _ImgType, float _WaitingTime, bool _bUnLimit)
    {
        if (m_bShow == false)
        {
            m_bShow = true;
            CreateLoadingPrefab(_ImgType);
        }

        CFunction_For_ShowImg _CallBack = new CFunction_For_ShowImg();
        _CallBack._Value = -1;
        _CallBack.pCallBack3 = _pCallBack;
        _CallBack._fTime = (_WaitingTime);
        _CallBack._bUnLimit = (_bUnLimit);
        m_FuncList.Add(_CallBack);
    }

    public static void On_TargetType(LoadingData.eLoadTargetType eType)
    {
        // A type already pending is not added again; because plain On entries have an _eType of 0,
        // LTT_NONE matches any of them.
        foreach (CFunction_For_ShowImg it in m_FuncList)
        {
            if (it._eType == (byte)eType)
            {
                return;
            }
        }

        if (m_bShow == false)
        {
            m_bShow = true;
            CreateLoadingPrefab(eImgType.Ball);
        }

        CFunction_For_ShowImg _CallBack = new CFunction_For_ShowImg();
        _CallBack._bUnLimit = true;
        _CallBack._eType = (byte)eType;
        m_FuncList.Add(_CallBack);
    }

    public static bool Off_TargetType(LoadingData.eLoadTargetType eType, byte _num)
    {
        if (m_FuncList.Count <= 0)
        {
            // With nothing pending it still runs the quit callback, hides the prefab and reports
            // true.
            OffAll(30);
            return true;
        }

        foreach (CFunction_For_ShowImg it in m_FuncList)
        {
            if (it._eType != (byte)eType)
                continue;

            // Only the first matching entry is removed, and the method returns before the
            // enumerator moves on after the removal.
            m_FuncList.Remove(it);

            if (m_FuncList.Count <= 0)
            {
                OffAll(31);
            }
            return true;
        }

        return false;
    }

    static void Hide()
    {
        m_bShow = false;
        if (m_FuncList.Count > 0)
        {
            m_FuncList.Clear();
        }

        // Hide drops the quit callback without calling it; OffAll calls RunQuitFunc first.
        m_QuitFunc = null;
        Release();
    }

    public static void Off_DisconnectServer()
    {
        System.GC.Collect();
        Hide();
    }

    public static void OffAll(byte _Caller)
    {
        ST<Util>.inst().Log("Loading OffAll === _Caller : " + _Caller);
        System.GC.Collect();
        RunQuitFunc();
        Hide();
    }

    public static void Release()
    {
        if (m_pLoading != null)
        {
            m_pLoading.SetActiveRecursively(false);
        }
    }

    public static bool Processing()
    {
        return m_bShow;
    }

    public static void RunQuitFunc()
    {
        if (m_QuitFunc != null)
        {
            m_QuitFunc.pCallBack(m_QuitFunc._Value);
            m_QuitFunc = null;
        }
    }

    public static void update()
    {
        if (m_bShow == false) return;

        // Entries are visited in order. A timed entry still counting down lets the pass continue,
        // but an expired timed entry or any unlimited entry ends the pass, so entries behind the
        // first unlimited one do not count down while it remains.
        foreach (CFunction_For_ShowImg it in m_FuncList)
        {
            if (it._bUnLimit == false)
            {
                if (it._fTime > 0f)
                {
                    // Example: 0.5 at 60 frames per second reaches zero after about 30 frames and
                    // fires on the next update.
                    it._fTime -= Time.deltaTime;
                }
                else
                {
                    if (it.pCallBack != null)
                    {
                        it.pCallBack(it._Value);
                    }
                    else if (it.pCallBack2 != null)
                    {
                        it.pCallBack2(it._Value2);
                    }
                    else if (it.pCallBack3 != null)
                    {
                        it.pCallBack3();
                    }

                    m_FuncList.Remove(it);
                    return;
                }
            }
            else
            {
                if (it.pCallBack != null)
                {
                    it.pCallBack(it._Value);
                    it.pCallBack = null;
                }
                else if (it.pCallBack2 != null)
                {
                    it.pCallBack2(it._Value2);
                    it.pCallBack2 = null;
                }
                else if (it.pCallBack3 != null)
                {
                    it.pCallBack3();
                    it.pCallBack3 = null;
                }

                // The counter sums frame times in seconds, so an unlimited entry closes everything
                // after 6000 seconds.
                if (it._fTime > 6000f)
                {
                    OffAll(32);
                    return;
                }
                it._fTime += Time.deltaTime;
                return;
            }
        }

        // Reached only when no entry ended the pass, which means every remaining entry is timed
        // and still counting, or the list is empty.
        if (m_FuncList.Count > 0) return;

        // RunQuitFunc clears the slot, so the call inside OffAll finds nothing and the callback
        // fires once.
        RunQuitFunc();
        OffAll(33);
    }
}
