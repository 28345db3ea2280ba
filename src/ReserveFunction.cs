/*
 * Bundles an int array, a string and five callback delegate fields of different types, all set to
 * null on construction until a caller assigns them.
 */
using UnityEngine;

public class ReserveFunction
{
  public int[] num;
  public string str;

  public CallBackFunc pCallBack;
  public CallBack_After_Receive1 pCallBack1;
  public CallBack_After_Receive2 pCallBack2;
  public CallBack_After_Receive3 pCallBack3;
  public CallBack_After_Receive_str pCallBack_str;

  public ReserveFunction()
  {
    num = null;
    str = null; 
    pCallBack = null;
    pCallBack1 = null;
    pCallBack2 = null;
    pCallBack3 = null;
    pCallBack_str = null;
  }
}
