// Values of the bytes in a map file (G5Map_Tool). G5_Lib casts them straight to enum_G5_Install,
// enum_G5_Board, enum_G5_Layer and enum_G5_Block, so each keeps the value of its counterpart.

// Pattern sets per map file; a map's MapBlockType (0 or 1) picks one.
public enum G5_BOARD_STEP
{
	FIRST_STEP = 0,
	MAX_STEP = 2
};

// Starting block of a pattern cell: the colours 0..5 of enum_G5_Block, or none.
public enum G5_BLOCK_TYPE
{
	NONE_BLOCK = 6				// eG5_Block_None
};

public enum G5_FIRST_CREATE_BLOCK_DATA
{
	INSTALL_IMPOSSIBLE = 0,		// board without a block
	INSTALL_POSSIBLE = 1,		// board with the pattern's block
	NONE_INSTALL = 2			// no cell
};

// Board of a cell: enum_G5_Board 0 Clear .. 3 Titanium, or none.
public enum G5_BLOCK_BOARD_DATA
{
	NONE_SELECT_BOARD = 4		// eG5_Board_None
};

// Layer of a cell: enum_G5_Layer 0 Ice, or none.
public enum G5_BLOCK_ATTRIBUTE_DATA
{
	NONE_SELECT_ATTRIBUTE = 1	// eG5_Layer_None
};
