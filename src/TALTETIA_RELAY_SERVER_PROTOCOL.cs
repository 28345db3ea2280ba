/*
 * Relay-server message ids, counting up from 40000.
 */
using UnityEngine;

public enum TALTETIA_RELAY_SERVER_PROTOCOL
{
	DEFINE_RELAY_SERVER_PROTOCOL = 40000,
	PTCL_RELAY_SERVER_REQ_REGISTER_SERVER,			// 40001
	PTCL_RELAY_SERVER_ANS_REGISTER_SERVER,			// 40002
	/// <summary>
	/// Takes 40003 implicitly, after the register pair.
	/// </summary>
	PTCL_RELAY_SERVER_REQ_G3_ENDINGINFO,

	END_RELAY_SERVER_DEFINITION,
};
