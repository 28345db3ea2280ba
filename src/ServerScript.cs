/*
 * Picks the routing server address from a preset: Get_IP overwrites RoutingServer_IP for each
 * named preset, and for CUSTOM returns whatever the field already holds.
 */
using UnityEngine;

public class ServerScript : MonoBehaviour
{
  // 현재 사용중인 라우팅 서버 IP
  
  public enum eType{
    CUSTOM,
    MibeRa_OutSide,
    MibeRa_IDC,
    MibeRa_hy_150,
  }
  
  public eType  IP_Type = eType.CUSTOM;

  public string RoutingServer_IP   = string.Empty;
  public int    RoutingServer_Port = 10001;

  public string Get_IP()
  {
    switch( IP_Type ) {
      case eType.MibeRa_OutSide : RoutingServer_IP = "203.0.113.4"; break;
      case eType.MibeRa_IDC : RoutingServer_IP = "203.0.113.196"; break;
      case eType.MibeRa_hy_150 : RoutingServer_IP = "192.168.0.150"; break;
    }

    return RoutingServer_IP;
  }
}
