/*
 * Serializable settings for one map: code, mode and hint bytes, stage, file name, start and end
 * grades, three regenerating item entries, ending time, block creation item, default board image
 * and block type. The constructor zeroes or empties every field and initializes each RegenItemData
 * slot. Everything else is plain get/set properties.
 */
using UnityEngine;

[System.Serializable]
public class MapData_DG
{
    /// <summary>
    /// Size of regen_item; the constructor's loop bound of 3 equals it.
    /// </summary>
    public const uint MAP_ITEMSORT_COUNT = 3;

	private uint mapCode;

	private byte btMapMode;
	private byte btHintAutoChangeMode;
	private byte btHintMode;

    private uint stage;

	private string m_strMapFile;
	
	/// <summary>
	/// grade_Start and grade_End are stored as given; nothing here checks their order.
	/// </summary>
	private uint grade_Start;
	private uint grade_End;

    /// <summary>
    /// Pairs an item code with its regeneration probability; Init sets both to 0.
    /// </summary>
    [System.Serializable]
	public struct RegenItemData
    {
		public uint Regen_item_Code;
        public uint Regen_item_Probability;

		public void  Init()
        {
			Regen_item_Code = 0;
			Regen_item_Probability = 0;
		}
	}

    private RegenItemData[] regen_item;
	
	private uint ending_SecTime;
	private uint item_CreatBlock;
    private string defaultBoard_Image_Name;
	private uint mapBlockType;

	public MapData_DG()
    {
		mapCode                 = 0;
		this.stage				= 0;
		this.m_strMapFile       = string.Empty;
		this.grade_Start        = 0;
		this.grade_End			= 0;
		this.regen_item			= new RegenItemData[MAP_ITEMSORT_COUNT];
			
		for (int i = 0; i < 3; ++i) 
        {
			// Array elements are variables, so Init changes the struct stored in the array, not a
			// copy.
			this.regen_item[i].Init();
		}

		this.ending_SecTime           = 0;
		this.item_CreatBlock          = 0;
		this.defaultBoard_Image_Name  = string.Empty;
		this.mapBlockType             = 0;

		btMapMode                     = (byte)0;			// 기본은 3개 이상으로 치도록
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

	public string M_strMapFile
    {
		get
        {
			return this.m_strMapFile;
		}
		
		set
        {
			this.m_strMapFile = value;
		}
	}

	public uint Grade_Start
    {
		get
        {
			return this.grade_Start;
		}
		
		set
        {
			this.grade_Start = value;
		}
	}

	public uint Grade_End
    {
		get
        {
			return this.grade_End;
		}
		
		set
        {
			this.grade_End = value;
		}
	}

	/// <summary>
	/// The getter returns the array itself, so edits to its elements change this map. The setter
	/// stores any array, and that array's length may differ from MAP_ITEMSORT_COUNT.
	/// </summary>
	public RegenItemData[] Regen_item
    {
		get
        {
			return this.regen_item;
		}

		set
        {
			this.regen_item = value;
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
