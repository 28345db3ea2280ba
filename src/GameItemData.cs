/*
 * Serializable definition of a game item: its code, its type (bomb or time), block sort, time
 * count, and the width and height counts and lines of the blocks it targets. All fields are
 * private and are reached through plain get/set properties.
 */
using UnityEngine;

[System.Serializable]
public class GameItemData
{
    /// <summary>
    /// Bomb is 0 and time is 1; a new item starts as a bomb.
    /// </summary>
    public enum ItemTypeEnum
    {
        ItemType_Bomb = 0,
        ItemType_Time = 1,
    }

    private uint itemCode           = 0;
    private ItemTypeEnum itemType   = ItemTypeEnum.ItemType_Bomb;
    private enum_G5_Block itemSort  = enum_G5_Block.eG5_Block_None;
    private uint timeCount          = 0;           // 0 이면 무한

    // 폭발 될 블록의 갯수
    private byte targetBlockCount_Width     = 0;
    /// <summary>
    /// Like the other three target values, this is a byte, so it holds 0 to 255.
    /// </summary>
    private byte targetBlockLine_Width      = 0;
    private byte targetBlockCount_Height    = 0;
    private byte targetBlockLine_Height     = 0;

    /// <summary>
    /// Resets every field to the same value its initializer already gave it.
    /// </summary>
    public GameItemData()
    {
        this.itemCode					= 0;
		this.itemType 					= ItemTypeEnum.ItemType_Bomb;
		this.itemSort					= enum_G5_Block.eG5_Block_None;
		this.timeCount					= 0;
		this.targetBlockCount_Width 	= 0;
		this.targetBlockLine_Width 		= 0;
		this.targetBlockCount_Height 	= 0;
		this.targetBlockLine_Height	 	= 0;
    }

    public uint ItemCode
    {
        get { return itemCode; }
        set { itemCode = value; }
    }

    /// <summary>
    /// ltemType reads and writes itemType.
    /// </summary>
    public ItemTypeEnum ltemType
    {
        get { return itemType; }
        set { itemType = value; }
    }

    public enum_G5_Block ItemSort
    {
        get { return itemSort; }
        set { itemSort = value; }
    }

    public uint TimeCount
    {
        get { return timeCount; }
        set { timeCount = value; }
    }

    public byte TargetBlockCount_Width
    {
        get { return targetBlockCount_Width; }
        set { targetBlockCount_Width = value; }
    }

    public byte TargetBlockLine_Width
    {
        get { return targetBlockLine_Width; }
        set { targetBlockLine_Width = value; }
    }

    public byte TargetBlockCount_Height
    {
        get { return targetBlockCount_Height; }
        set { targetBlockCount_Height = value; }
    }

    public byte TargetBlockLine_Height
    {
        get { return targetBlockLine_Height; }
        set { targetBlockLine_Height = value; }
    }
}
