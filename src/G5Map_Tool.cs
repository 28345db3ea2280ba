/*
 * Loads binary map files from Unity Resources into a per-cell block grid and a table of block
 * patterns, then answers pattern lookups by step, pattern slot, row and column. Each loader reads
 * a version byte, the map size, three bytes per cell, two type bytes and then MAX_STEP × 7
 * patterns of one byte per cell, with every grid read column by column. Loading writes the size
 * into G5_Global before allocating, because Init, the clear methods and SetPattern all size and
 * bound their arrays from those globals. The DG path keeps a second, "Next" set of grids filled by
 * Load_NextMap_DG, which needs Load_PresentMap_DG to have allocated it first.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// One board-sized grid of block types, indexed [height, width]; m_Pattern stays null until Init
/// runs, so SetPattern and GetPattern need Init first.
/// </summary>
public struct G5_Pattern_Data
{
	public G5_BLOCK_TYPE[,] m_Pattern;

	/// <summary>
	/// Allocates a fresh grid from the current G5_Global sizes and fills it with NONE_BLOCK,
	/// dropping any earlier grid, so it must run after those sizes are set.
	/// </summary>
	public void Init()
	{
		m_Pattern = new G5_BLOCK_TYPE[G5_Global.m_TotalCountHeight, G5_Global.m_TotalCountWidth];
		
		for(int Height = 0; 
		    Height < G5_Global.m_TotalCountHeight; 
		    ++Height)
		{
			for(int Width = 0; 
                Width < G5_Global.m_TotalCountWidth; 
			    ++Width)
			{
				m_Pattern[Height, Width] = G5_BLOCK_TYPE.NONE_BLOCK;
			}
		}
	}

	/// <summary>
	/// Parameters are unsigned, so only the upper bounds need checking; an out-of-range cell is
	/// reported over the network and left unwritten instead of throwing. The argument order is
	/// width then height, while the array is indexed [height, width].
	/// </summary>
	public void SetPattern(uint _Width, uint _Height, G5_BLOCK_TYPE _BlockType)
	{
		if(_Width >= G5_Global.m_TotalCountWidth ||
		   _Height >= G5_Global.m_TotalCountHeight)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" SetParrern_IndexError..");
            return;
		}

		m_Pattern[_Height, _Width] = _BlockType;
	}
}

public class G5Map_Tool : object 
{
	/// <summary>
	/// Per-cell block data of the current map, indexed [height, width] like every grid here.
	/// </summary>
	public G5_BLOCK_DATA[,] m_Block_Data;
	/// <summary>
	/// Pattern table indexed [step, slot]; 7 is the slot count every loop and check here uses. The
	/// elements are structs, so calls such as m_PatternData[s, p].SetPattern act on the stored
	/// element in place.
	/// </summary>
	private G5_Pattern_Data[,] m_PatternData;

    /// <summary>
    /// Next-map counterparts of the two fields above; only Init_DG allocates them, and only
    /// Load_NextMap_DG and GetPattern_Next fill or read them.
    /// </summary>
    public G5_BLOCK_DATA[,] m_Block_Data_Next;
    private G5_Pattern_Data[,] m_PatternData_Next;
	
	/// <summary>
	/// Size of the current map as bytes; Load sets it from the file header, while
	/// Load_PresentMap_DG sets the width to 10.
	/// </summary>
	public byte  m_MapHeight;
	public byte  m_MapWidth;
	/// <summary>
	/// Two bytes read straight after the cell data of a map file; Init and Init_DG reset both to 0.
	/// </summary>
	public byte  m_TypeA;
	public byte  m_TypeB;

    public byte m_TypeA_Next;
    public byte m_TypeB_Next;

	/// <summary>
	/// Leaves every array null; Init or Init_DG must run before any clear or lookup.
	/// </summary>
	public G5Map_Tool ()
	{
	}

	/// <summary>
	/// Allocates the current-map arrays from the G5_Global sizes and clears them; Load calls it
	/// after writing those sizes. The pattern grids themselves are only created by the
	/// AllClear_pattern_data call that AllClear_block_data makes at its end.
	/// </summary>
	public void Init()
	{
		m_Block_Data = new G5_BLOCK_DATA[G5_Global.m_TotalCountHeight, G5_Global.m_TotalCountWidth];
		m_PatternData = new G5_Pattern_Data[(int)G5_BOARD_STEP.MAX_STEP, 7];

		m_TypeA = 0;
		m_TypeB = 0;

		AllClear_block_data();
	}
	
	/// <summary>
	/// Does what Init does and also allocates and clears the next-map arrays, all at the same
	/// G5_Global size, so the present and next grids match in shape.
	/// </summary>
	public void Init_DG()
	{
		m_Block_Data = new G5_BLOCK_DATA[G5_Global.m_TotalCountHeight,G5_Global.m_TotalCountWidth];
		m_PatternData = new G5_Pattern_Data[(int)G5_BOARD_STEP.MAX_STEP, 7];
		
		
		m_Block_Data_Next = new G5_BLOCK_DATA[G5_Global.m_TotalCountHeight,G5_Global.m_TotalCountWidth];
		m_PatternData_Next = new G5_Pattern_Data[(int)G5_BOARD_STEP.MAX_STEP, 7];

		m_TypeA = 0;
		m_TypeB = 0;
		m_TypeA_Next =0;
		m_TypeB_Next =0;

		AllClear_block_data();
		AllClear_block_data_DG();
	}

	public void SetMapSize (byte Width, byte Height)
	{
		m_MapHeight = Height;
		m_MapWidth = Width;
	}

    /// <summary>
    /// Reads a map file from Resources/MapFile; a missing asset or an unknown version byte is
    /// reported over the network and leaves the existing arrays untouched.
    /// </summary>
    public void Load(string szFile)
    {
        TextAsset File = Resources.Load("MapFile/" + szFile) as TextAsset;
      
        if (File == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_MapTool.Load Fail ->>" + szFile);
            return;
        }

        Stream steam = new MemoryStream(File.bytes);
        BinaryReader br = new BinaryReader(steam);

        byte Version = br.ReadByte();
        if (Version == 100)
        {
            byte chWidth = (byte)br.ReadByte();
            byte chHeight = (byte)br.ReadByte();

            // The globals are written before Init so the arrays are sized to this file; any other
            // code that reads G5_Global afterwards sees the new size.
            G5_Global.m_TotalCountHeight = (int)chHeight;
            G5_Global.m_TotalCountWidth = (int)chWidth;
            SetMapSize(chWidth, chHeight);
            Init();

            // Cells are stored column by column: all rows of column 0, then all rows of column 1,
            // and so on. For an 8-wide, 9-high map this loop reads 8 × 9 × 3 = 216 bytes after the
            // 3-byte header.
            for (int Width = 0; Width < chWidth; ++Width)
            {
                for (int Height = 0; Height < chHeight; ++Height)
                {
                    m_Block_Data[Height, Width].m_g5_first_create_block_data = (G5_FIRST_CREATE_BLOCK_DATA)br.ReadByte();
                    m_Block_Data[Height, Width].m_g5_block_board_data = (G5_BLOCK_BOARD_DATA)br.ReadByte();
                    m_Block_Data[Height, Width].m_g5_block_attribute_data = (G5_BLOCK_ATTRIBUTE_DATA)br.ReadByte();
                }
            }

            m_TypeA = br.ReadByte();
            m_TypeB = br.ReadByte();

            // Each of the MAX_STEP × 7 patterns is another width × height block of bytes in the
            // same column order, 72 bytes each for the 8 × 9 example.
            for (int Step = 0; Step < (int)G5_BOARD_STEP.MAX_STEP; ++Step)
            {
                for (int PatternCount = 0; PatternCount < 7; ++PatternCount)
                {
                    for (uint Width = 0; Width < chWidth; ++Width)
                    {
                        for (uint Height = 0; Height < chHeight; ++Height)
                        {
                            G5_BLOCK_TYPE BlockType = (G5_BLOCK_TYPE)br.ReadByte();

                            m_PatternData[Step, PatternCount].SetPattern(Width, Height, BlockType);
                        }
                    }
                }
            }
        }
        else
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("MapVersion Error...");
        }
    }

	/// <summary>
	/// Loads the present map into a grid fixed at 10 columns and also allocates the next-map
	/// arrays. The file's width must not exceed 10; columns from the file width up to 9 keep the
	/// cleared state set by Init_DG.
	/// </summary>
	public void Load_PresentMap_DG(string szFile1)
	{
        
        TextAsset File = Resources.Load("MapFile/" + szFile1) as TextAsset;
        
        if (File == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_MapTool.Load Fail ->>" + szFile1);
            return;
        }

        Stream steam = new MemoryStream(File.bytes);
        BinaryReader br = new BinaryReader(steam);

        byte Version = br.ReadByte();
        if (Version == 100)
        {
            byte chWidth = (byte)br.ReadByte();
            byte chHeight = (byte)br.ReadByte();

            G5_Global.m_TotalCountHeight = (int)chHeight;
            // Width is forced to 10 whatever the header says, while the header width still drives
            // how many columns are read below.
            G5_Global.m_TotalCountWidth = 10;
            SetMapSize((byte)G5_Global.m_TotalCountWidth, chHeight);
            Init_DG();

            for (int Width = 0; Width < chWidth; ++Width)
            {
                for (int Height = 0; Height < chHeight; ++Height)
                {
                    m_Block_Data[Height, Width].m_g5_first_create_block_data = (G5_FIRST_CREATE_BLOCK_DATA)br.ReadByte();
                    m_Block_Data[Height, Width].m_g5_block_board_data = (G5_BLOCK_BOARD_DATA)br.ReadByte();
                    m_Block_Data[Height, Width].m_g5_block_attribute_data = (G5_BLOCK_ATTRIBUTE_DATA)br.ReadByte();
                }
            }

            m_TypeA = br.ReadByte();
            m_TypeB = br.ReadByte();
            for (int Step = 0; Step < (int)G5_BOARD_STEP.MAX_STEP; ++Step)
            {
                for (int PatternCount = 0; PatternCount < 7; ++PatternCount)
                {
                    for (uint Width = 0; Width < chWidth; ++Width)
                    {
                        for (uint Height = 0; Height < chHeight; ++Height)
                        {
                            G5_BLOCK_TYPE BlockType = (G5_BLOCK_TYPE)br.ReadByte();

                            m_PatternData[Step, PatternCount].SetPattern(Width, Height, BlockType);
                        }
                    }
                }
            }

        }
        else
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("MapVersion Error...");
        }
	}


	/// <summary>
	/// Fills only the next-map arrays and does not touch G5_Global, the map size or the present
	/// map, so Init_DG (through Load_PresentMap_DG) must already have run and the file must fit
	/// that size. A missing file returns silently, and nothing here clears the arrays, so cells
	/// outside the file's size keep whatever they held before.
	/// </summary>
	public void Load_NextMap_DG(string szFile1)
	{
        TextAsset File = Resources.Load("MapFile/" + szFile1) as TextAsset;

        if (File == null)
        {
            return;
        }

        Stream steam = new MemoryStream(File.bytes);
        BinaryReader br = new BinaryReader(steam);

        byte Version = br.ReadByte();
        if (Version == 100)
        {
            byte chWidth = (byte)br.ReadByte();
            byte chHeight = (byte)br.ReadByte();

            for (int Width = 0; Width < chWidth; ++Width)
            {
                for (int Height = 0; Height < chHeight; ++Height)
                {
                    m_Block_Data_Next[Height, Width].m_g5_first_create_block_data = (G5_FIRST_CREATE_BLOCK_DATA)br.ReadByte();
                    m_Block_Data_Next[Height, Width].m_g5_block_board_data = (G5_BLOCK_BOARD_DATA)br.ReadByte();
                    m_Block_Data_Next[Height, Width].m_g5_block_attribute_data = (G5_BLOCK_ATTRIBUTE_DATA)br.ReadByte();
                }
            }

            // These go to the Next fields, leaving m_TypeA and m_TypeB of the present map as they
            // were.
            m_TypeA_Next = br.ReadByte();
            m_TypeB_Next = br.ReadByte();

            for (int Step = 0; Step < (int)G5_BOARD_STEP.MAX_STEP; ++Step)
            {
                for (int PatternCount = 0; PatternCount < 7; ++PatternCount)
                {
                    for (uint Width = 0; Width < chWidth; ++Width)
                    {
                        for (uint Height = 0; Height < chHeight; ++Height)
                        {
                            G5_BLOCK_TYPE BlockType = (G5_BLOCK_TYPE)br.ReadByte();
                            
                            m_PatternData_Next[Step, PatternCount].SetPattern(Width, Height, BlockType);
                        }
                    }
                }
            }

        }
        else
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_MapVersion Error...");
        }
	}


	/// <summary>
	/// Gives every pattern slot a new grid sized from the current globals, so it also serves as the
	/// first allocation for the pattern structs.
	/// </summary>
	public void AllClear_pattern_data()
	{
		for(int Step = 0; 
		    Step < (int)G5_BOARD_STEP.MAX_STEP; 
		    ++Step)
		{
			for(int PatternCount = 0; 
			    PatternCount < 7; 
			    ++PatternCount)
			{
				m_PatternData[Step, PatternCount].Init();
			}
		}
	}
	
	public void AllClear_pattern_data_DG()
	{
		for(int Step = 0; 
		    Step < (int)G5_BOARD_STEP.MAX_STEP; 
		    ++Step)
		{
			for(int PatternCount = 0; 
			    PatternCount < 7; 
			    ++PatternCount)
			{
				m_PatternData_Next[Step, PatternCount].Init();
			}
		}
	}
	
	/// <summary>
	/// Resets every cell through its own Init and then rebuilds all patterns; the loops use the
	/// G5_Global sizes, so the arrays must have been allocated with those same sizes.
	/// </summary>
	public void AllClear_block_data()
	{
		for(int Height = 0; 
		    Height < G5_Global.m_TotalCountHeight; 
		    ++Height)
		{
			for(int Width = 0; 
			    Width < G5_Global.m_TotalCountWidth;
			    ++Width)

			{
				m_Block_Data[Height, Width].Init();
			}
		}
		
		AllClear_pattern_data();
	}

	/// <summary>
	/// Next-map counterpart of AllClear_block_data, ending with a rebuild of the next-map patterns.
	/// </summary>
	public void AllClear_block_data_DG()
	{
		for(int Height = 0; 
		    Height < G5_Global.m_TotalCountHeight; 
		    ++Height)
		{
			for(int Width = 0; 
			    Width < G5_Global.m_TotalCountWidth; 
			    ++Width)
			{
				m_Block_Data_Next[Height, Width].Init();
			}
		}
		
		AllClear_pattern_data_DG();
	}

	/// <summary>
	/// Returns the block type as an int. Height and Width are checked only against their upper
	/// bounds, and Step and PatternCount are used as given; a failed check is reported over the
	/// network and returns 0.
	/// </summary>
	public int GetPattern(int Step, int PatternCount, int Height, int Width)
	{
		if(Width >= G5_Global.m_TotalCountWidth ||
		   Height >= G5_Global.m_TotalCountHeight)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_IndexError..");
            return 0;
		}

        return (int)m_PatternData[Step, PatternCount].m_Pattern[Height, Width];
	}

	/// <summary>
	/// The guards run in order: upper bounds of Step and PatternCount, then of Width and Height,
	/// each reported over the network; then the lower bounds of Step against FIRST_STEP and of
	/// PatternCount against 0, which are only logged locally. Because the upper step bound was
	/// already checked, the third check can only fail on its lower bound. Any failure returns 0.
	/// </summary>
	public int GetPattern_Next(int Step, int PatternCount, int Height, int Width)
	{
		if(Step >= (int)G5_BOARD_STEP.MAX_STEP || PatternCount >= 7)
		{
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_IndexError..");
            return 0;
		}

        if (Width >= G5_Global.m_TotalCountWidth ||
           Height >= G5_Global.m_TotalCountHeight)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_IndexError..");
            return 0;
        }

        if (Step >= (int)G5_BOARD_STEP.MAX_STEP ||
            Step < (int)G5_BOARD_STEP.FIRST_STEP)
        {
            DebugMessageMgr.Log("ERROR :: GetPattern_Next ");
            return 0;
        }

        if (PatternCount >= 7 ||
        PatternCount < 0)
        {
            DebugMessageMgr.Log("ERROR :: GetPattern_Next ");
            return 0;
        }

        return (int)m_PatternData_Next[Step, PatternCount].m_Pattern[Height, Width];
	}
}
