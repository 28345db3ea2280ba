/*
 * Serializable map settings with a difficulty: code, mode and hint bytes, file name, ending time,
 * block creation item, default board image and block type, mostly reached through plain
 * properties.
 */
using UnityEngine;

[System.Serializable]
public class MapData_Multi
{
	private uint mapCode;

	private byte btMapMode;
	private byte btHintAutoChangeMode;
	private byte btHintMode;

	/// <summary>
	/// Public and left null until it is assigned.
	/// </summary>
	public string m_strMapFile;
    /// <summary>
    /// Public, unlike the private fields behind properties, so callers set it directly.
    /// </summary>
    public Difficulty m_eDifficulty; 

	private uint ending_SecTime;
	private uint item_CreatBlock;
	private string defaultBoard_Image_Name;
	private uint mapBlockType;

    /// <summary>
    /// easy is 0, hard is 1 and all_random is 2; the constructor picks easy.
    /// </summary>
    public enum Difficulty
    {
        easy = 0,
        hard,
        all_random
    };
	
	/// <summary>
	/// Sets every private field except mapCode, which keeps its default of 0.
	/// </summary>
	public MapData_Multi()
    {
		ending_SecTime                = 0;
		item_CreatBlock               = 0;
		defaultBoard_Image_Name       = string.Empty;
        m_eDifficulty                 = Difficulty.easy;
		mapBlockType                  = 0;

		btMapMode                     = (byte)0;		// 기본은 3개 이상으로 치도록
		btHintAutoChangeMode          = (byte)0;
		btHintMode                    = (byte)0;
	}

	public byte MapMode
    {
		get
        {
			return btMapMode;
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
			return btHintMode;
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
}
