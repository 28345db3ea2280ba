/*
 * Routing message ids count up from 10000; version 3 stands apart.
 */
using UnityEngine;

public enum TALTETIA_ROUTING_PROTOCOL
{
	//PROTOCOL
	ROUTING_PROTOCOL_VERSION = 0x0003,

	DEFINE_ROUTING_PROTOCOL = 10000,

	PTCL_ROUTING_EXIT,			//10001

	PTCL_REQ_ROUTING_CONNECTION,		//10002
	PTCL_ANS_ROUTING_CONNECTION,			//10003

	PTCL_REQ_ENTRANCE_INFO,     //10004
	PTCL_ANS_ENTRANCE_INFO,			//10005

	/// <summary>
	/// Equals 10006, past the last id.
	/// </summary>
	END_ROUTING_DEFINITION,
};
