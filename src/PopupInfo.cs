/*
 * Holds one popup's text, prefab, style and close callback, which receives a bool result.
 */
using UnityEngine;

public class PopupInfo
{
    public delegate void OnCloseCallBack(bool bRet);

    public string mText;
    public string mPrefab;
    public ePopupStyle mStyle;
    public OnCloseCallBack mOnCloseCallBack;
	
	public GameObject  mGetItemObj = null;
	public string	   mStrGetItem;
}
