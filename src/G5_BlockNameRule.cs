/*
 * Maps each block kind to a Unity resource path string for its delete sound, its delete effect
 * prefab or its block prefab. Each method starts from a fixed folder prefix and appends one name
 * chosen by a switch on the kind. For a kind the switch does not list, it calls
 * SendNOTIFY_CLIENT_ERROR on the G5_NetMgr instance from ST and returns the bare prefix, so
 * callers receive a folder path, not a file path. The methods share no state and can be called in
 * any order.
 */
using UnityEngine;

public class G5_BlockNameRule : MonoBehaviour
{
	public string getBlockID_DelSound(enum_G5_Block _Sort)
	{
		string str = "sound/";

		switch( _Sort )
		{
		// The six plain kinds all share one delete sound.
		case enum_G5_Block.eG5_Block_1:	str += "g5_sound_blockdel";			break;
		case enum_G5_Block.eG5_Block_2:	str += "g5_sound_blockdel";			break;
		case enum_G5_Block.eG5_Block_3:	str += "g5_sound_blockdel";			break;
		case enum_G5_Block.eG5_Block_4:	str += "g5_sound_blockdel";			break;
		case enum_G5_Block.eG5_Block_5:	str += "g5_sound_blockdel";			break;
		case enum_G5_Block.eG5_Block_6:	str += "g5_sound_blockdel";			break;
		// Each base item and its stronger form share one sound by letter: Lightning and
		// ThunderBolt share c, Ice and Blizzard share v, Fire and Meteo share h. Timer,
		// TimeMachine and all four TimeUp kinds use t.
		case enum_G5_Block.eG5_Block_Lightning:	str += "g5_sound_item_c";	break;
		case enum_G5_Block.eG5_Block_Ice:		str += "g5_sound_item_v";	break;
		case enum_G5_Block.eG5_Block_Fire:		str += "g5_sound_item_h";	break;
		case enum_G5_Block.eG5_Block_Timer:		str += "g5_sound_item_t";	break;
		case enum_G5_Block.eG5_Block_ThunderBolt:	str += "g5_sound_item_c";	break;
		case enum_G5_Block.eG5_Block_Blizzard:		str += "g5_sound_item_v";	break;
		case enum_G5_Block.eG5_Block_Meteo:			str += "g5_sound_item_h";	break;
		case enum_G5_Block.eG5_Block_TimeMachine:	str += "g5_sound_item_t";	break;
		case enum_G5_Block.eG5_Block_TimeUp1:		str += "g5_sound_item_t";	break;
		case enum_G5_Block.eG5_Block_TimeUp2:		str += "g5_sound_item_t";	break;
		case enum_G5_Block.eG5_Block_TimeUp3:		str += "g5_sound_item_t";	break;
		case enum_G5_Block.eG5_Block_TimeUp4:		str += "g5_sound_item_t";	break;

		default:
			// Execution falls through to the return, so the result is just "sound/".
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("getBlockID Del Sound Error" + _Sort);	
			break;
		};

		return str;
	}

	public string getBlockID_DelEffect(enum_G5_Block _Sort, uint _BlockSetNum)
	{
		string str = "effect_prefab/";
		
		switch( _Sort )
		{
		case enum_G5_Block.eG5_Block_1:	str += "g5_bomb_ef_2";break;
		case enum_G5_Block.eG5_Block_2:	str += "g5_bomb_ef_2";break;
		case enum_G5_Block.eG5_Block_3:	str += "g5_bomb_ef_2";break;
		case enum_G5_Block.eG5_Block_4:	
		case enum_G5_Block.eG5_Block_5:	
		case enum_G5_Block.eG5_Block_6:	str += "g5_bomb_ef_2";break;
		// The stronger forms add a 1 to the base item's effect name; for example, Ice gives
		// g5_item_del_v and Blizzard gives g5_item_del_v1.
		case enum_G5_Block.eG5_Block_Lightning:	str += "g5_item_del_c";	break;
		case enum_G5_Block.eG5_Block_Ice:		str += "g5_item_del_v";	break;
		case enum_G5_Block.eG5_Block_Fire:		str += "g5_item_del_h";	break;
		case enum_G5_Block.eG5_Block_Timer:		str += "g5_item_del_t";	break;
		case enum_G5_Block.eG5_Block_ThunderBolt:str += "g5_item_del_c1";	break;
		case enum_G5_Block.eG5_Block_Blizzard:	str += "g5_item_del_v1";	break;
		case enum_G5_Block.eG5_Block_Meteo:		str += "g5_item_del_h1";	break;
		case enum_G5_Block.eG5_Block_TimeMachine:str += "g5_item_del_t1";	break;
		// All four TimeUp kinds share the t2 effect, though getBlockID gives each of them its own
		// prefab.
		case enum_G5_Block.eG5_Block_TimeUp1:	str += "g5_item_del_t2";	break;
		case enum_G5_Block.eG5_Block_TimeUp2:	str += "g5_item_del_t2";	break;
		case enum_G5_Block.eG5_Block_TimeUp3:	str += "g5_item_del_t2";	break;
		case enum_G5_Block.eG5_Block_TimeUp4:	str += "g5_item_del_t2";	break;

			
		default:
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("getBlockID Error" + _Sort);
			break;
		};

		return str;
	}

	public string getBlockID(enum_G5_Block _Sort, uint _BlockSetNum)
	{
		string str = "block_prefeb/";

		switch( _Sort )
		{
		case enum_G5_Block.eG5_Block_1:
		case enum_G5_Block.eG5_Block_2:
		case enum_G5_Block.eG5_Block_3:
		case enum_G5_Block.eG5_Block_4:
		case enum_G5_Block.eG5_Block_5:
		case enum_G5_Block.eG5_Block_6:
			// Set 0 names the prefab by the kind's own byte value; a kind whose byte value is 3
			// gives "block_prefeb/block_3".
			if( _BlockSetNum == 0 )
			{
				str+="block_"+(byte)_Sort;
			}
			else
			{
				// For any other set, the kind's byte value indexes that set's m_List, so the list
				// must have an entry at that index.
				BlockSetData blockData = DataManager.GetBlockSetData(_BlockSetNum);
				if( blockData == null )
				{
					// On a missing set, the error is reported and the bare "block_prefeb/" prefix
					// is returned.
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "BlockSetData Error Code : " + _BlockSetNum );
				}else
				{
					str+="block_"+blockData.m_List[(byte)_Sort];
				}
			}
			break;
		case enum_G5_Block.eG5_Block_Lightning:	str += "iblock_c";	break;
		case enum_G5_Block.eG5_Block_Ice:		str += "iblock_v";	break;
		case enum_G5_Block.eG5_Block_Fire:		str += "iblock_h";	break;
		case enum_G5_Block.eG5_Block_Timer:		str += "iblock_t";	break;
		case enum_G5_Block.eG5_Block_ThunderBolt:str += "iblock_c1";	break;
		case enum_G5_Block.eG5_Block_Blizzard:		str += "iblock_v1";	break;
		case enum_G5_Block.eG5_Block_Meteo:			str += "iblock_h1";	break;
		case enum_G5_Block.eG5_Block_TimeMachine:	str += "iblock_t1";	break;
		// TimeUp1 to TimeUp4 map to t2 through t5, following on from Timer's t and TimeMachine's
		// t1.
		case enum_G5_Block.eG5_Block_TimeUp1:		str += "iblock_t2";	break;
		case enum_G5_Block.eG5_Block_TimeUp2:		str += "iblock_t3";	break;
		case enum_G5_Block.eG5_Block_TimeUp3:		str += "iblock_t4";	break;
		case enum_G5_Block.eG5_Block_TimeUp4:		str += "iblock_t5";	break;

		default:
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "getBlockID Error :" + _Sort );	
			break;
		}
		return str;
	}
}
