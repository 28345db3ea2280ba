/*
 * Serializable settings for one map: stage, map code, mode and hint bytes, map file name, ending
 * time, block creation item, default board image, block type and five connected map codes. Most
 * values are reached through plain properties. The connected codes go through GetConnectMapCode
 * and SetConnectMapCode, which report an out-of-range index and then fall back to slot 0.
 */
using UnityEngine;

[System.Serializable]
public class MapData  
{
    /// <summary>
    /// Length of connectMapCode; both accessors check against the literal 5, which matches it.
    /// </summary>
    public const uint MAP_ICON_NAMECOUNT = 5;

    private uint stage;

	/// <summary>
	/// Not set in the constructor, so it starts at 0 like any uint field.
	/// </summary>
	private uint mapCode;

	private byte btMapMode;
	private byte btHintAutoChangeMode;
	private byte btHintMode;

	/// <summary>
	/// Left null by the constructor until it is assigned.
	/// </summary>
	public string m_strMapFile;

	private uint ending_SecTime;
	private uint item_CreatBlock;
	private string defaultBoard_Image_Name;
	private uint mapBlockType;

	private uint[] connectMapCode		= new uint[MAP_ICON_NAMECOUNT];
	
	public MapData()
    {
		connectMapCode[0]             = 0;
	    connectMapCode[1]             = 0;
		connectMapCode[2]             = 0;
		connectMapCode[3]             = 0;
		connectMapCode[4]             = 0;


		this.ending_SecTime           = 0;
		this.item_CreatBlock          = 0;
		this.defaultBoard_Image_Name  = string.Empty;


		this.stage					  = 0;
	
		mapBlockType                  = 0;

		btMapMode                     = (byte)0; // 기본은 3개 이상으로 치도록
		btHintAutoChangeMode          = (byte)0;
		btHintMode                    = (byte)0;

	}

	public byte MapMode
    {
		get
        {
			return this.btMapMode;
		}

		set
        {
			btMapMode = value;
		}
	}

	public byte HintAutoChangeMode
    {
		get
        {
			return this.btHintAutoChangeMode;
		}

		set
        {
			btHintAutoChangeMode = value;
		}
	}

	public byte HintMode
    {
		get
        {
			return this.btHintMode;
		}

		set
        {
			btHintMode = value;
		}
	}

	public uint MapCode
    {
		get
        {
			return this.mapCode;
		}

		set
        {
			mapCode = value;
		}
	}

	public uint Stage
    {
		get
        {
			return this.stage;
		}

		set
        {
			this.stage = value;
		}
	}

	public uint Ending_SecTime
    {
		get
        {
			return this.ending_SecTime;
		}

		set
        {
			this.ending_SecTime = value;
		}
	}

	public uint Item_CreatBlock
    {
		get
        {
			return this.item_CreatBlock;
		}
		
		set
        {
			this.item_CreatBlock = value;
		}
	}

	public string DefaultBoard_Image_Name
    {
		get
        {
			return this.defaultBoard_Image_Name;
		}
		
		set
        {
			this.defaultBoard_Image_Name = value;
		}
	}

	public uint MapBlockType
    {
		get
        {
			return this.mapBlockType;
		}

		set
        {
			mapBlockType = value;
		}
	}

	/// <summary>
	/// Index 7, for example, is reported and then reads connectMapCode[0].
	/// </summary>
	public uint GetConnectMapCode(uint index)
	{
        if (index >= 5)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("GetConnectMapiconName() index over : input index =" + index);
            index = 0;
        }

		return connectMapCode[index];
	}

    /// <summary>
    /// An out-of-range index such as 7 is reported and then overwrites slot 0.
    /// </summary>
    public void SetConnectMapCode(uint index, uint insert_connectMapCode)
	{
		if(index >= 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("SetConnectMapiconName() index over : input index =" + index);
			index = 0;
		}
       
		connectMapCode[index]		  = insert_connectMapCode;
	}
}
