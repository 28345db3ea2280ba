/*
 * Reads comma-separated game tables from Unity Resources text assets into static collections and
 * answers lookups on them. Init creates the per-table dictionaries and the balance and grade
 * objects, then calls preLoad_1, which runs each Load method in a fixed order. Every loader uses
 * the same hand-written splitter: the row is trimmed, cut at each comma, and each field goes to a
 * record slot chosen by its column position. A parse error is caught per row and logged with the
 * column it reached. Getters then read the stored tables; some fall back to a new default record
 * or a fixed code when a key is missing, and others use the dictionary indexer, which throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// All state lives in static fields shared by every caller. Loaders only fill them and getters only
/// read them. A getter called before Init finds null for the tables created in Init, and empty
/// collections for those created at their declaration.
/// </summary>
public static class DataManager
{
    /// <summary>
    /// Keyed by ItemCode from column 0 of the item table; AddGameItemData throws on a repeated
    /// code.
    /// </summary>
    private static Dictionary<uint, GameItemData> m_GameItemData;
    /// <summary>
    /// Keyed by each emblem's mCode; GetEmblem reads it through the indexer, so unknown codes
    /// throw.
    /// </summary>
    private static Dictionary<int, EmblemData> m_EmblemData;
    /// <summary>
    /// Keyed by the stage index in column 0 of the stage table. It is public, so other code may
    /// read or change it directly.
    /// </summary>
    public static Dictionary<int, StageData> m_StageData;
    /// <summary>
    /// Five dictionaries, one per Stage value 0-4 from column 1 of the map table, each keyed by
    /// MapCode. A map row whose Stage is outside 0-4 cannot be stored.
    /// </summary>
    private static Dictionary<uint, MapData>[] m_MapData;
    /// <summary>
    /// Keyed by MapCode; it holds the endless-mode map rows with their grade ranges, with no split
    /// by stage.
    /// </summary>
    private static Dictionary<uint, MapData_DG> m_StageData_DG;
    /// <summary>
    /// Keyed by MapCode; the random pickers below copy its values into lists and choose from them.
    /// </summary>
    private static Dictionary<uint, MapData_Multi> m_StageData_Multi;
    /// <summary>
    /// One entry per table row in file order. The level getters index it by position, not by the
    /// Level column.
    /// </summary>
    private static List<ExpData> mExpData;
    private static List<BlockSetData> m_list_BlockSetData;
    /// <summary>
    /// One object, filled in place by every balance row, so later rows overwrite earlier ones field
    /// by field.
    /// </summary>
    private static BalanceData m_BalanceData;
    /// <summary>
    /// Holds S, A and B percent tables indexed by stage number, filled by LoadAdGradeData.
    /// </summary>
    private static AdGradeSet m_AdGradeSet;
    /// <summary>
    /// Keyed by the integer value of each guide's Type.
    /// </summary>
    private static Dictionary<int, GuideData> m_GuideData;

    /// <summary>
    /// Set by the two-player tables. Every row writes them again, so after loading they hold the
    /// values from the last row that reached those columns.
    /// </summary>
    public static int mWinExp;
    public static int mLostExp;
    public static int mFightCoin;

    /// <summary>
    /// These four are created at declaration, not in Init, so Init never empties them before they
    /// are loaded.
    /// </summary>
    private static Dictionary<int, SeedData> mSeedData = new Dictionary<int, SeedData>();
    private static Dictionary<int, PotData> mPotData = new Dictionary<int, PotData>();
    private static Dictionary<int, JoyItemData> mJoyItemData = new Dictionary<int, JoyItemData>();
    private static Dictionary<int, ItemData> mItemData = new Dictionary<int, ItemData>();

    /// <summary>
    /// LoadAdvExpData fills this in reversed column order: column 0 goes to index 3, and column 3
    /// goes to index 0.
    /// </summary>
    public static int[] mExpPerMapGrade = new int[4];
    /// <summary>
    /// Columns 0-3 are stored reversed into indexes 3..0, and column 4 goes straight to index 4.
    /// </summary>
    public static int[] mCoinPerMapGrade = new int[5];
    /// <summary>
    /// These four lists only grow: their loaders append a record per row and nothing here clears
    /// them.
    /// </summary>
    public static List<DgExp> mDgExp = new List<DgExp>();
    public static List<DgCoin> mDgCoin = new List<DgCoin>();
    public static List<MultiExp> mMultiExp = new List<MultiExp>();
    public static List<MultiCoin> mMultiCoin = new List<MultiCoin>();

    public static int m_CurrentStringCode = -1;

    /// <summary>
    /// Runs the loaders in a fixed order. It relies on Init having run first, because
    /// LoadBalanceData and LoadAdGradeData write into m_BalanceData and m_AdGradeSet, and most
    /// other loaders Add into dictionaries created there. An exception that escapes a loader, such
    /// as a duplicate key thrown by Dictionary.Add after a row's try block, skips every later load.
    /// </summary>
    public static void preLoad_1()
    {
        //기본

        LoadEmblemData();
        LoadStageData();
        LoadGameItemData();
        LoadMapData();
        LoadMapData_DG();
        LoadMapData_Multi();
        LoadBalanceData();

        // Each of these seven reward loaders writes only its own fields or lists, so their order
        // relative to each other does not change the result.
        LoadAdvExpData();
        LoadAdvCoinData();
        LoadAdGradeData();
        LoadDgExpData();
        LoadDgCoinData();
        LoadMultiExpData();
        LoadMultiCoinData();

        //조이팟
        LoadSeedData();
        LoadPotData();
        LoadJoyItemData();

        //레벨업
        LoadExpData();


        //조이팟 ::: 블록셋 아이템.
        LoadBlockSetData();

        // 일반 아이템.
        LoadItemData();

        // guide
        LoadGuideData();

        //지역
        LoadRegionData();

        //Nation
        Load_NationData();

        // 캐릭터 데이터
        LoadCharacterData();
        
    }

    /// <summary>
    /// Allocates the tables this class owns, then loads all data. Tables created at their
    /// declaration are not recreated here. A second call therefore keeps their contents, and the
    /// reload Adds the same keys into those dictionaries again, which throws.
    /// </summary>
    public static void Init()
    {
        m_GameItemData = new Dictionary<uint, GameItemData>();
        m_EmblemData = new Dictionary<int, EmblemData>();
        m_StageData = new Dictionary<int, StageData>();
        // Five empty per-stage dictionaries are created up front, so AddMapData can index any
        // stage 0-4 without checking.
        m_MapData = new Dictionary<uint, MapData>[5];
        for (int i = 0; i < 5; i++) m_MapData[i] = new Dictionary<uint, MapData>();
        m_StageData_DG = new Dictionary<uint, MapData_DG>();
        m_StageData_Multi = new Dictionary<uint, MapData_Multi>();

        mExpData = new List<ExpData>();
        m_list_BlockSetData = new List<BlockSetData>();

        // Balance and grade data are single objects that the loaders fill in place instead of
        // replacing.
        m_BalanceData = new BalanceData();
        m_AdGradeSet = new AdGradeSet();
        m_GuideData = new Dictionary<int, GuideData>();

        preLoad_1();
    }

    // 광고
    public static bool LoadAdvExpData()
    {
        // Reads rows of four integers and stores them back to front in mExpPerMapGrade: the row
        // "100,80,60,40" leaves the array as {40,60,80,100}. Each row writes the same four slots,
        // so the last row wins. A shorter row leaves the slots it does not reach with their
        // earlier values.
        TextAsset data = Resources.Load("attribute/get_ad_exp_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGameItem Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        // StringReader.ReadLine splits on \n, \r or \r\n and returns null after the final line,
        // which ends the outer loop. A trailing newline adds no empty row.
        line = stringReader.ReadLine();
        // Declared outside the row loop so that the catch block can log the column where parsing
        // stopped.
        int parseIndex = 0;
        while (line != null)
        {
            // Cleared when the current field is the last one in the row, which ends the inner loop
            // after that field is handled.
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                // Only the two ends of the whole row are trimmed. Spaces next to inner commas stay
                // in the field; int.Parse accepts them around digits, but string columns keep
                // them.
                line = line.Trim();
                while (bIsStringRead)
                {
                    // A comma at index 0, which means an empty field, is treated like no comma, so
                    // the whole rest of the row becomes the final field. Trace "10,20": IndexOf
                    // gives 2, the field is "10", and Remove(0,3) leaves "20". IndexOf then gives
                    // -1, nIdx becomes 2, the field is "20" and the loop stops.
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: mExpPerMapGrade[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: mExpPerMapGrade[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: mExpPerMapGrade[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: mExpPerMapGrade[0] = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    // Skipped for the last field, where the field is the whole remainder.
                    // Otherwise the +1 also drops the comma that ends the field.
                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    // Columns past the handled cases still advance parseIndex and are ignored, so
                    // extra trailing columns do no harm.
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    public static bool LoadAdvCoinData()
    {
        // Uses the same splitter as LoadAdvExpData, but with five columns. The first four go
        // reversed into slots 3..0 and the fifth into slot 4, so "50,40,30,20,10" gives
        // {20,30,40,50,10}. The last row wins.
        TextAsset data = Resources.Load("attribute/get_ad_coin_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGameItem Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: mCoinPerMapGrade[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: mCoinPerMapGrade[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: mCoinPerMapGrade[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: mCoinPerMapGrade[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 4: mCoinPerMapGrade[4] = int.Parse(line.Substring(0, nIdx)); break;
                        
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// One row per adventure stage: stage, then the S, A and B percents of the map time that must
    /// be left for that grade.
    /// </summary>
    public static bool LoadAdGradeData()
    {
        TextAsset data = Resources.Load("attribute/g5_grade_ad_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadAdGrade Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            // Reset to 0 for each row. Column 0 must be parsed before the percent columns use it
            // as their index, and the fixed column order makes sure of that.
            int nStage = 0;
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        // Example: the row "3,70,50,30" sets S_Percent[3]=70, A_Percent[3]=50 and
                        // B_Percent[3]=30. Rows for other stages leave slot 3 alone.
                        case 0: nStage = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: m_AdGradeSet.S_Percent[nStage] = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: m_AdGradeSet.A_Percent[nStage] = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: m_AdGradeSet.B_Percent[nStage] = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    public static AdGradeSet GetAdGradeSet()
    {
        return m_AdGradeSet;
    }

    // 무한도전    
    public static bool LoadDgExpData()
    {
        // Builds one DgExp per row from a meter column and an exp column and appends it to mDgExp
        // in file order. A row that fails to parse is not appended, because the Add call sits
        // inside the try block.
        TextAsset data = Resources.Load("attribute/get_dg_exp_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGameItem Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();

                
                DgExp new_DgExp = new DgExp();

                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: new_DgExp.mMeter = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: new_DgExp.mExp = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }

                // Reached only when every field of the row parsed. Loaders that Add after the
                // catch keep partial rows instead.
                mDgExp.Add(new_DgExp);
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    public static bool LoadDgCoinData()
    {
        // Works like LoadDgExpData but pairs meter with coin; the row "500,30" appends a DgCoin
        // with mMeter 500 and mCoin 30.
        TextAsset data = Resources.Load("attribute/get_dg_coin_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGameItem Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();


                DgCoin new_DgCoin = new DgCoin();

                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: new_DgCoin.mMeter = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: new_DgCoin.mCoin = int.Parse(line.Substring(0, nIdx)); break;
                        
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }

                mDgCoin.Add( new_DgCoin );
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    // 2p
	public static bool LoadMultiExpData()
    {
        // Each row carries both shared values and a per-streak record. Column 0 is skipped,
        // columns 1 and 2 overwrite mWinExp and mLostExp on every row, and columns 3 and 4 go into
        // a MultiExp appended to mMultiExp. Rows "1,10,5,2,3" and "2,10,5,3,6" leave mWinExp 10,
        // mLostExp 5, and two records for streaks 2 and 3 with exp 3 and 6.
        TextAsset data = Resources.Load("attribute/get_multi_exp_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("get_multi_exp_smart Fail");
        }

        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();

                MultiExp new_MultiExp = new MultiExp();

                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        // Column 0 is read but its value is thrown away; parseIndex still moves
                        // past it.
                        case 0:                                                                                 break;
                        case 1: mWinExp = int.Parse(line.Substring(0, nIdx));                               break;
                        case 2: mLostExp = int.Parse(line.Substring(0, nIdx));                              break;
                        case 3: new_MultiExp.mContinuousWinCount = int.Parse(line.Substring(0, nIdx));      break;
                        case 4: new_MultiExp.mExp = int.Parse(line.Substring(0, nIdx));                     break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }

                // Appended only when the whole row parsed, because this call is inside the try
                // block.
                mMultiExp.Add(new_MultiExp);
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    public static bool LoadMultiCoinData()
    {
        // Column 0 is ignored. Column 1 overwrites the shared mFightCoin on each row, so the last
        // row sets it. Columns 2-4 give the win streak, coin and mComission of a MultiCoin, which
        // is appended in file order.
        TextAsset data = Resources.Load("attribute/get_multi_coin_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("get_multi_coin_smart Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();

                MultiCoin new_MultiCoin = new MultiCoin();

                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:                                                                                     break;
                        case 1: mFightCoin = int.Parse(line.Substring(0, nIdx));                                    break;
                        case 2: new_MultiCoin.mContinuousWinCount = int.Parse(line.Substring(0, nIdx));    break;
                        case 3: new_MultiCoin.mCoin = int.Parse(line.Substring(0, nIdx));                          break;
                        case 4: new_MultiCoin.mComission = int.Parse(line.Substring(0, nIdx));              break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }

                mMultiCoin.Add( new_MultiCoin );
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }

        return true;
    }

    #region GameItem
    /// <summary>
    /// Parses eight columns into a GameItemData per row and stores it keyed by ItemCode. The record
    /// is added after the catch, so a row that fails part way is still stored with the fields read
    /// so far. A blank line fails on its first column and stores a record with the new object's
    /// initial ItemCode. A repeated ItemCode makes Dictionary.Add throw outside the try, which ends
    /// this method.
    /// </summary>
    public static bool LoadGameItemData()
    {
        GameItemData itemGameData;
        TextAsset data = Resources.Load("attribute/g5_item_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGameItem Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new GameItemData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            itemGameData.ItemCode = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 1:
                            // The number is cast to the enum without a range check; a value with
                            // no named member is kept as the raw number.
                            itemGameData.ltemType = (GameItemData.ItemTypeEnum)uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 2:
                            itemGameData.ItemSort = (enum_G5_Block)uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 3:
                            itemGameData.TimeCount = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            // byte.Parse throws OverflowException above 255 or below 0, and that
                            // is handled as a failed row like any other parse error.
                            itemGameData.TargetBlockCount_Width = byte.Parse(line.Substring(0, nIdx));
                            break;
                        case 5:
                            itemGameData.TargetBlockLine_Width = byte.Parse(line.Substring(0, nIdx));
                            break;
                        case 6:
                            itemGameData.TargetBlockCount_Height = byte.Parse(line.Substring(0, nIdx));
                            break;
                        case 7:
                            itemGameData.TargetBlockLine_Height = byte.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            // Runs for every row, whether or not parsing finished.
            AddGameItemData(itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the code is already present.
    /// </summary>
    private static void AddGameItemData(GameItemData InsertGameData)
    {
        m_GameItemData.Add(InsertGameData.ItemCode, InsertGameData);
    }

    /// <summary>
    /// An unknown code gets a new default record instead of null, and each miss allocates another
    /// one.
    /// </summary>
    public static GameItemData GetGameItemData(uint GameItemCode)
    {
        if (m_GameItemData.ContainsKey(GameItemCode))
        {
            return m_GameItemData[GameItemCode];
        }

        GameItemData result = new GameItemData();
        return result;
    }

    /// <summary>
    /// A linear scan that returns the first value with a matching ItemSort, in the dictionary's
    /// enumeration order. When several items share a sort, the code does not fix which one comes
    /// back. No match returns a new default record.
    /// </summary>
    public static GameItemData GetGameItemData_ByItemSort(enum_G5_Block _ItemSort)
    {
        foreach (KeyValuePair<uint, GameItemData> GameItemCouple in m_GameItemData)
        {
            if (_ItemSort == GameItemCouple.Value.ItemSort)
            {
                return GameItemCouple.Value;
            }
        }

        GameItemData result = new GameItemData();
        return result;
    }
    #endregion


    #region Emblem
    /// <summary>
    /// Fills m_EmblemData keyed by mCode. Columns 4-7 go to mCount[0..3], column 8 goes to
    /// mGetSkil, and columns 9-12 go to mHsp_Grade[0..3] as raw strings. Records are added after
    /// the catch, so a partly parsed row is kept and a repeated mCode throws out of the loader.
    /// </summary>
    public static bool LoadEmblemData() 
    {
        EmblemData itemGameData;
        TextAsset data = Resources.Load("attribute/g5_emblem_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data != null)
        {
        }
        else
            Debug.Log("G5_Log_LoadEmblemData Fail");
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new EmblemData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            itemGameData.mCode = int.Parse( line.Substring(0, nIdx) );
                            break;
                        case 1:
                            {
                                // Each mode number is mapped explicitly: 0 Adventure, 1 Nonstop, 2
                                // Single, 3 Multi, 4 All. Any other number leaves m_eMode at the
                                // record's initial value.
                                int nMode = int.Parse(line.Substring(0, nIdx));

                                switch (nMode)
                                {
                                    case 0:
                                        itemGameData.m_eMode = Constants.eGameMode.Adventure;
                                        break;
                                    case 1:
                                        itemGameData.m_eMode = Constants.eGameMode.Nonstop;
                                        break;
                                    case 2:
                                        itemGameData.m_eMode = Constants.eGameMode.Single;
                                        break;
                                    case 3:
                                        itemGameData.m_eMode = Constants.eGameMode.Multi;
                                        break;
                                    case 4:
                                        itemGameData.m_eMode = Constants.eGameMode.All;
                                        break;

                                    default:
                                        break;
                                }
                            }
                            break;

                        case 2:
                            // Cast straight to EmblemData.TYPE without a range check.
                            itemGameData.m_eType = (EmblemData.TYPE)( int.Parse( line.Substring(0, nIdx) ) );
                            break;
                        case 3:
                            itemGameData.mValue = int.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            itemGameData.mCount[0] = int.Parse( line.Substring(0, nIdx) );
                            break;
                        case 5:
                            itemGameData.mCount[1] = int.Parse( line.Substring(0, nIdx) );
                            break;
                        case 6:
                            itemGameData.mCount[2] = int.Parse( line.Substring(0, nIdx) );
                            break;
                        case 7:
                            itemGameData.mCount[3] = int.Parse( line.Substring(0, nIdx) );
                            break;
                        case 8:
                            itemGameData.mGetSkil = int.Parse(line.Substring(0, nIdx));
                            break;

                        case 9:
                            // String columns take every character up to the next comma, so a value
                            // cannot itself contain a comma.
                            itemGameData.mHsp_Grade[0] = line.Substring(0, nIdx);
                            break;
                        case 10:
                            itemGameData.mHsp_Grade[1] = line.Substring(0, nIdx);
                            break;
                        case 11:
                            itemGameData.mHsp_Grade[2] = line.Substring(0, nIdx);
                            break;
                        case 12:
                            itemGameData.mHsp_Grade[3] = line.Substring(0, nIdx);
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_EmblemData.Add(itemGameData.mCode , itemGameData);
            line = stringReader.ReadLine();
        }
        return true;
    }

    /// <summary>
    /// Counts every stored row, including partly parsed ones.
    /// </summary>
    public static int GetEmblemCount() 
    {
        return m_EmblemData.Count;
    }

    /// <summary>
    /// Uses the indexer, so an unknown code throws KeyNotFoundException. Keys are emblem codes, not
    /// positions, so a number below GetEmblemCount is not a valid argument for that reason alone.
    /// </summary>
    public static EmblemData GetEmblem(int nCode)
    {
        return m_EmblemData[nCode];
    }

    #endregion

    #region Stage는 Map에서 색인으로 사용하므로 아래 Map에서 사용할 것
    /// <summary>
    /// Two columns per row: the stage index used as the key, and the emblem code for that stage. A
    /// repeated stage number makes Add throw after the catch and ends loading.
    /// </summary>
    private static bool LoadStageData()
    {
        StageData itemGameData;
        TextAsset data = Resources.Load("attribute/g5_stage_ad_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data != null)
        {
        }
        else
            Debug.Log("g5_stage_ad_attribute_smart Fail");
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new StageData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                // The stage number is stored both as the record's m_nIndex and as
                                // its dictionary key.
                                int nStageCode = int.Parse(line.Substring(0, nIdx));
                                itemGameData.m_nIndex = nStageCode;
                                break;
                            }
                        case 1:
                            itemGameData.mEmbCode = int.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_StageData.Add(itemGameData.m_nIndex, itemGameData);
            line = stringReader.ReadLine();
        }
        return true;
    }

    /// <summary>
    /// Parses twelve columns into a MapData and files it under its Stage column in m_MapData.
    /// Column 0 sets MapCode and is also decoded into three mode fields. Columns 8-11 give the
    /// ending time, block item, board image name and block type.
    /// </summary>
    private static bool LoadMapData()
    {
        MapData itemGameData;
        TextAsset data = Resources.Load("attribute/g5_map_ad_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data != null)
        {
        }
        else
            Debug.Log("g5_map_ad_attribute_smart Fail");
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new MapData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.MapCode = uint.Parse(line.Substring(0, nIdx));
                                // The digits above the lowest four of (MapCode - 50000000) carry
                                // three settings. Trace 51230000: 1230000 / 10000 = 123, MapMode =
                                // 123/100 = 1, HintAutoChangeMode = (123%100)/10 = 2, HintMode =
                                // 123%10 = 3. Integer division discards the lowest four digits, so
                                // they do not affect these fields.
                                uint uCodeHint = ((itemGameData.MapCode - 50000000) / 10000);

                                itemGameData.MapMode = (byte)(uCodeHint / 100);
                                itemGameData.HintAutoChangeMode = (byte)((uCodeHint % 100) / 10);
                                itemGameData.HintMode = (byte)(uCodeHint % 10);


                                break;
                            }

                        case 1:
                            itemGameData.Stage = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 2:
                            // Kept as the raw text between commas, including any spaces after the
                            // preceding comma.
                            itemGameData.m_strMapFile = line.Substring(0, nIdx);
                            break;
                        case 3:
                            // SetConnectMapCode takes a slot and a code; columns 3-7 fill slots
                            // 0-4 in order.
                            itemGameData.SetConnectMapCode(0u, uint.Parse(line.Substring(0, nIdx)));
                            break;
                        case 4:
                            itemGameData.SetConnectMapCode(1u, uint.Parse(line.Substring(0, nIdx)));
                            break;
                        case 5:
                            itemGameData.SetConnectMapCode(2u, uint.Parse(line.Substring(0, nIdx)));
                            break;
                        case 6:
                            itemGameData.SetConnectMapCode(3u, uint.Parse(line.Substring(0, nIdx)));
                            break;
                        case 7:
                            itemGameData.SetConnectMapCode(4u, uint.Parse(line.Substring(0, nIdx)));
                            break;
                        case 8:
                            itemGameData.Ending_SecTime = uint.Parse(line.Substring(0, nIdx));
                            break;

                           
                        case 9:
                            itemGameData.Item_CreatBlock = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 10:
                            itemGameData.DefaultBoard_Image_Name = line.Substring(0, nIdx);
                            break;

                        case 11:
                            itemGameData.MapBlockType = uint.Parse(line.Substring(0, nIdx));
                            break;

                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            // Outside the try block: a Stage outside 0-4 throws IndexOutOfRangeException from
            // AddMapData, and a repeated MapCode within one stage throws ArgumentException. Either
            // one ends loading. The same MapCode under two different stages is accepted.
            AddMapData(itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    private static void AddMapData(MapData InsertMapData)
    {
        m_MapData[InsertMapData.Stage].Add(InsertMapData.MapCode, InsertMapData);
    }

    /// <summary>
    /// Returns the stored array itself, so callers see later changes and can change the stored
    /// dictionaries.
    /// </summary>
    public static Dictionary<uint, MapData>[] GetMapData()
    {
        return m_MapData;
    }

    /// <summary>
    /// Searches stages 0 to 4 in order and returns the first hit, so a code present in two stages
    /// resolves to the lower stage. A miss sends a client error report and returns a new default
    /// MapData.
    /// </summary>
    public static MapData GetMapData(uint mapCode)
    {
        for (int i = 0; i < 5; i++)
        {
            if (m_MapData[i].ContainsKey(mapCode))
            {
                return m_MapData[i][mapCode];
            }
        }
        ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("not found mapiconname : insert mapiconname : " + mapCode);

        MapData result = new MapData();
        return result;
    }

    /// <summary>
    /// Stage indexes the five-entry array directly, so values above 4 throw instead of returning 0.
    /// </summary>
    public static int GetStageMapCount(uint Stage)
    {
        return m_MapData[Stage].Count;
    }

    /// <summary>
    /// Fills the single m_BalanceData in place from nine columns: the two twin-block probabilities,
    /// BonusCrash_ComboCount, the two bonus-crash probabilities, Hint_Count, Mix_Count,
    /// NoMove_DelayTime and Continue_Cash. Every row writes the same fields, so the last row wins,
    /// and a short row leaves later fields from earlier rows.
    /// </summary>
    public static bool LoadBalanceData()
    {
        TextAsset data = Resources.Load("attribute/g5_balance_attribute_smart") as TextAsset;    //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadBalance Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: m_BalanceData.No1_TwinsBlock_Probability = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: m_BalanceData.No2_TwinsBlock_Probability = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: m_BalanceData.BonusCrash_ComboCount = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: m_BalanceData.No1_BonusCrash_Probability = int.Parse(line.Substring(0, nIdx)); break;
                        case 4: m_BalanceData.No2_BonusCrash_Probability = int.Parse(line.Substring(0, nIdx)); break;
                        case 5: m_BalanceData.Hint_Count = int.Parse(line.Substring(0, nIdx)); break;
                        case 6: m_BalanceData.Mix_Count = int.Parse(line.Substring(0, nIdx)); break;
                        case 7: m_BalanceData.NoMove_DelayTime = int.Parse(line.Substring(0, nIdx)); break;
                        case 8: m_BalanceData.Continue_Cash = int.Parse(line.Substring(0, nIdx)); break;
                        
                        
                        
                        
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            line = stringReader.ReadLine();
        }
        return true;
    }

    /// <summary>
    /// Logs when the object is missing but returns it anyway. It is null only before Init has run.
    /// </summary>
    public static BalanceData GetBalanceData()
    {
        if (m_BalanceData == null)
            Debug.Log("G5_Log_No Exist BalancData");

        return m_BalanceData;
    }


    #endregion

    #region 어드벤처

    #region 무한도전



    /// <summary>
    /// Decodes column 0 the same way as LoadMapData. Columns 3-4 give the grade range that
    /// GetNextMapCode_ByStage_DG checks inclusively at both ends. Columns 5-10 give three pairs of
    /// regen item code and probability. The ending time, block item, board image name and block
    /// type follow. Records are stored by MapCode only, with no stage split.
    /// </summary>
    private static bool LoadMapData_DG()
    {
        MapData_DG itemGameData;
        TextAsset data = Resources.Load("attribute/g5_map_dg_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data != null)
        {
        }
        else
            Debug.Log("g5_map_dg_attribute_smart Fail");
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new MapData_DG();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.MapCode = uint.Parse(line.Substring(0, nIdx));
                                // Example: 50310000 gives 310000 / 10000 = 31, so MapMode 0,
                                // HintAutoChangeMode 3 and HintMode 1.
                                uint uCodeHint = ((itemGameData.MapCode - 50000000) / 10000);

                                itemGameData.MapMode = (byte)(uCodeHint / 100);
                                itemGameData.HintAutoChangeMode = (byte)((uCodeHint % 100) / 10);
                                itemGameData.HintMode = (byte)(uCodeHint % 10);


                                break;
                            }
                        case 1:
                            itemGameData.Stage = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 2:
                            itemGameData.M_strMapFile = line.Substring(0, nIdx);
                            break;
                        case 3:
                            itemGameData.Grade_Start = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            itemGameData.Grade_End = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 5:
                            // Even columns 5, 7 and 9 hold codes, and the odd column after each
                            // holds that slot's probability, filling Regen_item[0..2].
                            itemGameData.Regen_item[0].Regen_item_Code = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 6:
                            itemGameData.Regen_item[0].Regen_item_Probability = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 7:
                            itemGameData.Regen_item[1].Regen_item_Code = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 8:
                            itemGameData.Regen_item[1].Regen_item_Probability = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 9:
                            itemGameData.Regen_item[2].Regen_item_Code = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 10:
                            itemGameData.Regen_item[2].Regen_item_Probability = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 11:
                            itemGameData.Ending_SecTime  = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 12:
                            itemGameData.Item_CreatBlock = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 13:
                            itemGameData.DefaultBoard_Image_Name = line.Substring(0, nIdx);
                            break;
                        case 14:
                            itemGameData.MapBlockType = uint.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            // Added after the catch, so partial rows are kept; a repeated MapCode throws and ends
            // loading.
            AddMapData_DG(itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }
    #endregion
    #region 2P
    /// <summary>
    /// Reads seven columns: the decoded map code, map file, difficulty, ending time, block item,
    /// board image name and block type. Records are keyed by MapCode and added after the catch, so
    /// a partly parsed row is kept and a repeated code stops loading.
    /// </summary>
    static private bool LoadMapData_Multi()
    {
        MapData_Multi itemGameData;
        TextAsset data = Resources.Load("attribute/g5_map_multi_attribute_smart") as TextAsset; //파일을 읽어오는 코드
        if (data != null)
        {
        }
        else
            Debug.Log("LoadMapData_Multi Fail");
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new MapData_Multi();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.MapCode = uint.Parse(line.Substring(0, nIdx));
                                // Example: 52050000 gives 2050000 / 10000 = 205, so MapMode 2,
                                // HintAutoChangeMode 0 and HintMode 5.
                                uint uCodeHint = ((itemGameData.MapCode - 50000000) / 10000);

                                itemGameData.MapMode = (byte)(uCodeHint / 100);
                                itemGameData.HintAutoChangeMode = (byte)((uCodeHint % 100) / 10);
                                itemGameData.HintMode = (byte)(uCodeHint % 10);


                                break;
                            }
                        case 1:
                            itemGameData.m_strMapFile = line.Substring(0, nIdx);
                            break;
                        case 2:
                            // Cast to MapData_Multi.Difficulty without a range check; the
                            // difficulty filter below matches only exact values.
                            itemGameData.m_eDifficulty = (MapData_Multi.Difficulty)( uint.Parse(line.Substring(0, nIdx)) );
                            break;
                        case 3:
                            itemGameData.Ending_SecTime = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            itemGameData.Item_CreatBlock = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 5:
                            itemGameData.DefaultBoard_Image_Name = line.Substring(0, nIdx);
                            break;
                        case 6:
                            itemGameData.MapBlockType = uint.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_StageData_Multi.Add(itemGameData.MapCode, itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }
    #endregion




    // ----------------
    private static void AddMapData_DG(MapData_DG InsertMapData)
    {
        m_StageData_DG.Add(InsertMapData.MapCode, InsertMapData);
    }


    /// <summary>
    /// A miss sends a client error report and returns a new default MapData_DG instead of null.
    /// </summary>
    public static MapData_DG GetMapData_DG(uint mapCode)
    {
        if (m_StageData_DG.ContainsKey(mapCode))
        {
            return m_StageData_DG[mapCode];
        }
        ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_not found mapCode : insert mapCode : " + mapCode);

        MapData_DG result = new MapData_DG();
        return result;
    }

    /// <summary>
    /// Uses the indexer, so an unknown code throws KeyNotFoundException; this getter has no
    /// fallback, unlike GetMapData_DG.
    /// </summary>
    public static MapData_Multi GetMapData_Multi(uint _MapCode)
    {
        return m_StageData_Multi[_MapCode];
    }

    /// <summary>
    /// Copies every multi map into a list and picks one uniformly. UnityEngine.Random.Range with
    /// int arguments excludes its upper bound, so indexes run from 0 to Count-1. With no maps,
    /// Range(0,0) returns 0 and pList[0] throws ArgumentOutOfRangeException.
    /// </summary>
    private static MapData_Multi GetAllRandomMapCode()
    {
        List<MapData_Multi> pList = new List<MapData_Multi>();

        foreach (KeyValuePair<uint, MapData_Multi> MapDataCouple in m_StageData_Multi)
        {
            pList.Add(MapDataCouple.Value);
        }

        int nIdx = UnityEngine.Random.Range(0, pList.Count);


        return pList[nIdx];
    }

    /// <summary>
    /// all_random skips the filter and picks among all maps. Any other value picks uniformly among
    /// maps with exactly that m_eDifficulty; with three matches, Range(0,3) gives 0, 1 or 2. No
    /// matching map makes pList[0] throw.
    /// </summary>
    static public MapData_Multi Get_Random_StageData_Multi_ByDifficulty(MapData_Multi.Difficulty eDifficulty)
    {
        if( eDifficulty == MapData_Multi.Difficulty.all_random )
        {
            return GetAllRandomMapCode();
        }

        List<MapData_Multi> pList = new List<MapData_Multi>();

        foreach (KeyValuePair<uint, MapData_Multi> MapDataCouple in m_StageData_Multi)
        {
            if (MapDataCouple.Value.m_eDifficulty == eDifficulty)
            {
                pList.Add(MapDataCouple.Value);
            }
        }

        int nIdx = UnityEngine.Random.Range(0, pList.Count);


        return pList[nIdx];
    }





    /// <summary>
    /// Picks a random endless-mode map whose inclusive grade range contains _stage, leaving out the
    /// map currently being played so the same map does not repeat, unless it is the only match. For
    /// example, with ranges 1-10 and 5-20, stage 7 matches both. If nothing matches, pList[0] throws.
    /// </summary>
    static public uint GetNextMapCode_ByStage_DG(int _stage)
    {
        List<uint> pList= new List<uint>();

        // Read once before the scan; both the exclusion and the fallback compare against this
        // value.
        uint currentMapCode = GlobalMyInfo.CurrentMapCode;

        uint Start = 0;
        uint End = 0;

        foreach (KeyValuePair<uint, MapData_DG> MapDataCouple in m_StageData_DG)
        {
            MapData_DG pData = MapDataCouple.Value;

            Start = pData.Grade_Start;
            End   = pData.Grade_End;
            // _stage is an int and the bounds are uint, so C# compares them as long values, and a
            // negative stage never matches.
            if (Start <= _stage && _stage <= End && currentMapCode != pData.MapCode )
            {
                pList.Add(pData.MapCode);
            }

        }

        MapData_DG pCurrent;
        // This fallback runs only when excluding the current map left no candidates, and only if
        // the current map's own range covers the stage. A current code missing from the table
        // leaves the list empty.
        if (pList.Count == 0 && m_StageData_DG.TryGetValue(currentMapCode, out pCurrent)
            && pCurrent.Grade_Start <= _stage && _stage <= pCurrent.Grade_End)
        {
            pList.Add(currentMapCode);
        }

        int nIdx = UnityEngine.Random.Range(0, pList.Count);

        uint MapCode = pList[nIdx];

        return MapCode;
    }



    /// <summary>
    /// A linear search returning the first entry with the code, or null when none matches. Most
    /// other getters here return a default record instead.
    /// </summary>
    static public BlockSetData GetBlockSetData(uint _Code)
    {
        BlockSetData pData = null;
        foreach (BlockSetData BlockSetDataItem in m_list_BlockSetData)
        {
            if (BlockSetDataItem.m_code == _Code)
            {
                pData = BlockSetDataItem;
                break;
            }
        }
        return pData;

    } 

    /// <summary>
    /// Each row is a code followed by six values stored in m_List[0..5]. Records are appended in
    /// file order after the catch, so repeated codes are all kept and GetBlockSetData returns the
    /// first of them.
    /// </summary>
    static private bool LoadBlockSetData()
    {
        BlockSetData itemGameData;
        TextAsset data = Resources.Load("attribute/blockset_item_attribute_smart") as TextAsset; 
        

        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new BlockSetData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.m_code = uint.Parse(line.Substring(0, nIdx)); 
                            }
                            break ;
                        case 1:
                            // The six value columns fill m_List slots 0 to 5 in order.
                            itemGameData.m_List[0] = uint.Parse(line.Substring(0, nIdx)); 
                            break;
                        case 2:
                            itemGameData.m_List[1] = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 3:
                            itemGameData.m_List[2] = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            itemGameData.m_List[3] = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 5:
                            itemGameData.m_List[4] = uint.Parse(line.Substring(0, nIdx));
                            break;
                        case 6:
                            itemGameData.m_List[5] = uint.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);       
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            // Runs for every row, so failed rows are appended too, holding whatever was parsed.
            m_list_BlockSetData.Add(itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// One ExpData per row with Level, MaxExp, Probability and man_Count. Every line adds exactly
    /// one entry, even a failing one, so list position follows file line order. GetLevel_ByExp
    /// walks this order and relies on MaxExp rising down the file.
    /// </summary>
    static private bool LoadExpData()
    {
        TextAsset data = Resources.Load("attribute/maxgrade_smart") as TextAsset;


        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            ExpData itemExpData = new ExpData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: itemExpData.Level = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: itemExpData.MaxExp = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: itemExpData.Probability = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: itemExpData.man_Count = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            mExpData.Add(itemExpData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// Returns the Level of the first row whose MaxExp is greater than the given experience, so
    /// MaxExp works as an exclusive upper bound. With rows (1,100) and (2,250), 99 gives 1, 100
    /// gives 2 and 249 gives 2. When no row exceeds the value, or the list is empty, the initial
    /// value 68 is returned.
    /// </summary>
    static public int GetLevel_ByExp(uint _CurrentExp)
    {
        int _AddToLevel = 68;


        foreach (ExpData data in mExpData)
        {
            // uint and int are compared as long, so a row with a negative MaxExp never matches.
            if (_CurrentExp < data.MaxExp)
            {
                _AddToLevel = data.Level;
                break;
            }
        }

        return _AddToLevel;
    }

    /// <summary>
    /// _Level is a list position. A position at or past Count sends an error report and returns 0.
    /// A negative value passes the check and the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    static public int GetExp_ByLevel(int _Level)
    {
        if (_Level >= mExpData.Count)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Error!! GetExp_ByLevel : _Level :" + _Level);
            return 0;
        }
        return mExpData[_Level].MaxExp;
    }

    /// <summary>
    /// Same bounds rule as GetExp_ByLevel, but a miss returns a new ExpData instead of 0.
    /// </summary>
    public static ExpData GetExpDataByLevel(int _Level)
    {
        if (_Level >= mExpData.Count)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Error!! GetExp_ByLevel : _Level :" + _Level);
            ExpData data = new ExpData();
            return data;
        }

        return mExpData[_Level];
    }

    #endregion

    #region 조이팟
    /// <summary>
    /// Reads twenty-three columns into one SeedData keyed by mCode: four mExp values, four
    /// mLackCareMin values and four mCareCoin values. Then come char codes and minutes, followed by
    /// mCoin, mCash, mLevel, mCharCoin and mCharCash. Records are added after the catch, so partial
    /// rows are kept and a repeated mCode throws out of preLoad_1.
    /// </summary>
    static private bool LoadSeedData()
    {
        TextAsset data = Resources.Load("attribute/joypot_seed_attribute_smart") as TextAsset;


        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            SeedData itemGameData = new SeedData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: itemGameData.mCode = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: itemGameData.mExp[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: itemGameData.mExp[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: itemGameData.mExp[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 4: itemGameData.mExp[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 5: itemGameData.mLackCareMin[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 6: itemGameData.mLackCareMin[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 7: itemGameData.mLackCareMin[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 8: itemGameData.mLackCareMin[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 9: itemGameData.mCareCoin[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 10: itemGameData.mCareCoin[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 11: itemGameData.mCareCoin[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 12: itemGameData.mCareCoin[3] = int.Parse(line.Substring(0, nIdx)); break;
                        // The order is code, minutes, code, minutes, code, so mCharCode[2] has no
                        // matching mCharMin column.
                        case 13: itemGameData.mCharCode[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 14: itemGameData.mCharMin[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 15: itemGameData.mCharCode[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 16: itemGameData.mCharMin[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 17: itemGameData.mCharCode[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 18: itemGameData.mCoin = int.Parse(line.Substring(0, nIdx)); break;
                        case 19: itemGameData.mCash = int.Parse(line.Substring(0, nIdx)); break;
                        case 20: itemGameData.mLevel = int.Parse(line.Substring(0, nIdx)); break;
                        case 21: itemGameData.mCharCoin = int.Parse(line.Substring(0, nIdx)); break;
                        case 22: itemGameData.mCharCash = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            mSeedData.Add(itemGameData.mCode, itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// Five columns keyed by mCode: code, type, coin, cash and level. Records are added after the
    /// catch, so partial rows stay and a repeated code throws.
    /// </summary>
    static private bool LoadJoyItemData()
    {
        TextAsset data = Resources.Load("attribute/joypot_sitem_attribute_smart") as TextAsset;


        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            JoyItemData itemGameData = new JoyItemData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: itemGameData.mCode = int.Parse(line.Substring(0, nIdx)); break;
                        // Cast to JoyItemData.Type without a range check.
                        case 1: itemGameData.mType = (JoyItemData.Type)(int.Parse(line.Substring(0, nIdx))); break;
                        case 2: itemGameData.mCoin = int.Parse(line.Substring(0, nIdx)); break;
                        case 3: itemGameData.mCash = int.Parse(line.Substring(0, nIdx)); break;
                        case 4: itemGameData.mLevel = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            mJoyItemData.Add(itemGameData.mCode, itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// Four columns keyed by mCode: code, coin, cash and level. The same add-after-catch rule
    /// applies as in the other joy tables.
    /// </summary>
    static private bool LoadPotData()
    {
        TextAsset data = Resources.Load("attribute/joypot_pot_attribute_smart") as TextAsset;


        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            PotData itemGameData = new PotData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: itemGameData.mCode = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: itemGameData.mCoin = int.Parse(line.Substring(0, nIdx)); break;
                        case 2: itemGameData.mCash = int.Parse(line.Substring(0, nIdx)); break;
                        case 3:itemGameData.mLevel = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            mPotData.Add(itemGameData.mCode, itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }
    #endregion

    #region 일반아이템 - item
    /// <summary>
    /// Seventeen columns keyed by mCode. The first three are code, type and value, then six
    /// value/percent pairs, then coin and cash. Partial rows are kept, and a repeated code throws.
    /// </summary>
    static private bool LoadItemData()
    {
        TextAsset data = Resources.Load("attribute/common_item_attribute_smart") as TextAsset;


        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            ItemData itemGameData = new ItemData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: itemGameData.mCode = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: itemGameData.mType = (ItemData.Type)(int.Parse(line.Substring(0, nIdx))); break;
                        case 2: itemGameData.mValue = int.Parse(line.Substring(0, nIdx)); break;
                        // Pairs alternate: columns 3 and 4 fill mExtraValues[0] and
                        // mExtraPercents[0], and so on, up to columns 13 and 14 for index 5.
                        case 3: itemGameData.mExtraValues[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 4: itemGameData.mExtraPercents[0] = int.Parse(line.Substring(0, nIdx)); break;
                        case 5: itemGameData.mExtraValues[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 6: itemGameData.mExtraPercents[1] = int.Parse(line.Substring(0, nIdx)); break;
                        case 7: itemGameData.mExtraValues[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 8: itemGameData.mExtraPercents[2] = int.Parse(line.Substring(0, nIdx)); break;
                        case 9: itemGameData.mExtraValues[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 10: itemGameData.mExtraPercents[3] = int.Parse(line.Substring(0, nIdx)); break;
                        case 11: itemGameData.mExtraValues[4] = int.Parse(line.Substring(0, nIdx)); break;
                        case 12: itemGameData.mExtraPercents[4] = int.Parse(line.Substring(0, nIdx)); break;
                        case 13: itemGameData.mExtraValues[5] = int.Parse(line.Substring(0, nIdx)); break;
                        case 14: itemGameData.mExtraPercents[5] = int.Parse(line.Substring(0, nIdx)); break;
                        case 15: itemGameData.mCoin = int.Parse(line.Substring(0, nIdx)); break;
                        case 16: itemGameData.mCash = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            mItemData.Add(itemGameData.mCode, itemGameData);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// An unknown code is logged and replaced by a fixed fallback code. If that code is also
    /// absent, the indexer throws KeyNotFoundException.
    /// </summary>
    public static ItemData GetItemData(int nCode)
    {
        if (!mItemData.ContainsKey(nCode))
        {
            DebugMessageMgr.Log("ERROR :: GetItemData " + nCode);
            nCode = 40000006;
        }
        return mItemData[nCode];
    }

    public static int GetItemDataCount()
    {
        return mItemData.Count;
    }

    #region SeedData
    /// <summary>
    /// Call this before GetSeedData, which has no fallback and throws on an unknown code.
    /// </summary>
    public static bool HasSeedData(int nCode)
    {
        return mSeedData.ContainsKey(nCode);
    }

    public static SeedData GetSeedData(int nCode)
    {
        return mSeedData[nCode];
    }
    #endregion

    #region PotData
    public static bool HasPotData(int nCode)
    {
        return mPotData.ContainsKey(nCode);
    }

    /// <summary>
    /// Uses the same fallback scheme as GetItemData, with a fixed pot code; a missing fallback code
    /// also throws.
    /// </summary>
    public static PotData GetPotData(int nCode)
    {
        if (!mPotData.ContainsKey(nCode))
        {
            DebugMessageMgr.Log("ERROR :: GetPotData ");
            nCode = 60100000;
        }

        return mPotData[nCode];
    }
    #endregion

    #region JoyItemData
    public static bool HasJoyItemData(int nCode)
    {
        return mJoyItemData.ContainsKey(nCode);
    }

    /// <summary>
    /// Uses the same fallback scheme, with a fixed joy item code; a missing fallback code throws.
    /// </summary>
    public static JoyItemData GetJoyItemData(int nCode)
    {
        if (!mJoyItemData.ContainsKey(nCode))
        {
            DebugMessageMgr.Log("ERROR :: GetPotData ");
            nCode = 60200000;
        }

        return mJoyItemData[nCode];
    }
    #endregion

    public static int GetPotItemCount()
    {
        return mPotData.Count;
    }
    public static int GetSeedDataCount()
    {
        return mSeedData.Count;
    }
    public static int GetJoyItemCount()
    {
        return mJoyItemData.Count;
    }
    #endregion

    #region Guide
    /// <summary>
    /// Reads seven columns per row: guide type, Max_Count, open mode, two open values,
    /// Get_String_No and Get_Item_No. Each record is keyed by its type's integer value, so two rows
    /// with the same type make Add throw after the catch.
    /// </summary>
    public static bool LoadGuideData()
    {
        GuideData itemGameData;
        TextAsset data = Resources.Load("attribute/guide_popup_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadGuideData Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            itemGameData = new GuideData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            itemGameData.Type = (GuideData.GuideType)(int.Parse(line.Substring(0, nIdx)));
                            break;
                        case 1:
                            itemGameData.Max_Count = int.Parse(line.Substring(0, nIdx));
                            break;
                        case 2:
                            {
                                // Uses the same explicit 0-4 mode mapping as the emblem loader;
                                // any other number leaves Open_Mode unchanged.
                                int nMode = int.Parse(line.Substring(0, nIdx));

                                switch (nMode)
                                {
                                    case 0:
                                        itemGameData.Open_Mode = Constants.eGameMode.Adventure;
                                        break;
                                    case 1:
                                        itemGameData.Open_Mode = Constants.eGameMode.Nonstop;
                                        break;
                                    case 2:
                                        itemGameData.Open_Mode = Constants.eGameMode.Single;
                                        break;
                                    case 3:
                                        itemGameData.Open_Mode = Constants.eGameMode.Multi;
                                        break;
                                    case 4:
                                        itemGameData.Open_Mode = Constants.eGameMode.All;
                                        break;
                                }
                            }
                            break;
                        case 3:
                            itemGameData.Open_Value1 = int.Parse(line.Substring(0, nIdx));
                            break;
                        case 4:
                            itemGameData.Open_Value2 = int.Parse(line.Substring(0, nIdx));
                            break;
                        case 5:
                            itemGameData.Get_String_No = int.Parse(line.Substring(0, nIdx));
                            break;
                        case 6:
                            itemGameData.Get_Item_No = int.Parse(line.Substring(0, nIdx));
                            break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            // GetGuide looks up this integer key.
            m_GuideData.Add((int)itemGameData.Type, itemGameData);
            line = stringReader.ReadLine();
        }
        return true;
    }

    public static int GetGuideCount()
    {
        return m_GuideData.Count;
    }

    /// <summary>
    /// Values outside 0 to Count-1 are logged and replaced by 0. Because the range test uses Count,
    /// it matches the keys only when the types run from 0 to Count-1 without gaps. Any absent key
    /// inside that range, including a missing 0, still reaches the indexer and throws.
    /// </summary>
    public static GuideData GetGuide(int nType)
    {
        if (nType < 0 || nType >= m_GuideData.Count)
        {
            DebugMessageMgr.Log("ERROR :: GetGuide ");
            nType = 0;
        }

        return m_GuideData[nType];
    }
    #endregion

    #region Region
    /// <summary>
    /// A flat list of every region row in file order. Codes nest by factors of 100: dividing a
    /// child's code by 100 gives its parent's code, which GetChildRegion and GetFullAddress both
    /// use.
    /// </summary>
    static private List<localData> m_RegionData = new List<localData>();
    /// <summary>
    /// Two columns per row: a numeric code and a name. Rows are appended after the catch, so
    /// repeated codes are all kept and each lookup by code returns the first.
    /// </summary>
    static public bool LoadRegionData()
    {
        TextAsset data = Resources.Load("attribute/address_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("LoadRegionData Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            localData itemGameData;
            itemGameData = new localData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.Code = int.Parse(line.Substring(0, nIdx));
                            }
                            break;
                        case 1:
                            {
                                // A name is everything up to the next comma, so a name cannot
                                // contain one.
                                itemGameData.Name = line.Substring(0, nIdx);
                            }
                            break;
                    }
                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_RegionData.Add(itemGameData);
            line = stringReader.ReadLine();
        }
        return true;
    }

    /// <summary>
    /// Caches child-code lists per parent code; GetChildRegion fills an entry on the first request
    /// for that parent.
    /// </summary>
    static private List<LocalChild> m_ChildRegionData = new List<LocalChild>();

    /// <summary>
    /// Built on the first call for a parent and cached, including an empty result. Later calls
    /// return the same list object, so a caller that changes it changes the cache. A child is any
    /// code whose integer division by 100 equals the parent: for parent 11, codes 1101 and 1150
    /// qualify, but 110 and 11 do not.
    /// </summary>
    static public List<int> GetChildRegion( int ParentCode )
    {
       
        // Two linear scans per call: Exists here and Find on return. The skip of smaller codes
        // below cannot exclude a real child when codes are positive, because code/100 equals the
        // parent only for codes at least 100 times larger.
        if (!m_ChildRegionData.Exists(p => p.Code == ParentCode))
        {
       
            LocalChild tmpLocalchild = new LocalChild();
            tmpLocalchild.Code = ParentCode;
            foreach (localData itemGameData in m_RegionData)
            {
                if( itemGameData.Code < ParentCode)
                    continue;
                else if (itemGameData.Code / 100 == ParentCode)
                    tmpLocalchild.Child.Add(itemGameData.Code);
            }
            m_ChildRegionData.Add(tmpLocalchild);
        }

        return m_ChildRegionData.Find(p => p.Code == ParentCode).Child;
    }

    /// <summary>
    /// Code 0 is answered from StringMgr before the table is checked. Other codes return the first
    /// matching name, or an empty string when the code is absent.
    /// </summary>
    static public string GetRegionName(int Code)
    {
        if( Code == 0 )
        {
            return StringMgr.GetName(70000141);
        }

        if (!m_RegionData.Exists(p => p.Code == Code))
        {
            return string.Empty;
        }
        return m_RegionData.Find(p => p.Code == Code).Name;
    }
    static public bool HasRegionData(int Code)
    {
        return m_RegionData.Exists(p => p.Code == Code);
    }

    /// <summary>
    /// Builds names from the given region up through its ancestors, outermost first, each followed
    /// by two spaces. An unknown code returns empty before anything else, and so does 0 unless 0 is
    /// in the table. Code 1 returns its bare name.
    /// </summary>
    static public string GetFullAddress(int Code)
    {
        if (!m_RegionData.Exists(p => p.Code == Code))
            return string.Empty;

        if (Code == 0)
        {
            return StringMgr.GetName(70000141);
        }
        else if( Code == 1 )
        {
            return GetRegionName(Code);
        }

        string RetStr = string.Empty;
        // Trace 1101: the first pass gives name(1101) plus two spaces. Code becomes 11, which
        // prepends name(11) and two spaces. Code becomes 0 and the loop ends, leaving a trailing
        // double space. The loop stops at 1 or below, so ancestor 1 is never added: 105 yields
        // only name(105).
        while (Code > 1)
        {
            RetStr = GetRegionName(Code) + "  "  + RetStr;
            Code /= 100;
            
        }

        return RetStr;
    }

    #endregion


    #region KakaoHint

    /// <summary>
    /// Appends the codes of every item whose type is CoinGiftCard or CashGiftCard, in the
    /// dictionary's enumeration order, without clearing cList first. Calling it twice with the same
    /// list adds each code twice.
    /// </summary>
    static public void CollectCoinShopItems( List<int> cList )
    {
        foreach (KeyValuePair<int,ItemData >itemData in mItemData )
        {
            if( itemData.Value.mType == ItemData.Type.CoinGiftCard || itemData.Value.mType == ItemData.Type.CashGiftCard )
            {
                cList.Add(itemData.Value.mCode);
            }
        }
    }
    #endregion


    #region Nation

    /// <summary>
    /// Nation rows in file order; both lookups scan it and return the first match.
    /// </summary>
    static private List<NationData> m_NationData = new List<NationData>();

    /// <summary>
    /// Reads five columns, all kept as strings except Id: Nation_String, Nation_Facebook,
    /// Nation_Iphone and NotUsing. Rows are appended after the catch, so partial rows stay in the
    /// list.
    /// </summary>
    static public bool Load_NationData()
    {
        TextAsset data = Resources.Load("attribute/nation_smart") as TextAsset; //파일을 읽어오는 코드
        if (data == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Load_NationData Fail");
        }
        StringReader stringReader = new System.IO.StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;

            NationData itemGameData;
            itemGameData = new NationData();
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0:
                            {
                                itemGameData.Id = int.Parse(line.Substring(0, nIdx));
                            }
                            break;
                        case 1:
                            {
                                itemGameData.Nation_String = line.Substring(0, nIdx);
                            }
                            break;
                        case 2:
                            {
                                itemGameData.Nation_Facebook = line.Substring(0, nIdx);
                            }
                            break;

                        case 3:
                            {
                                itemGameData.Nation_Iphone = line.Substring(0, nIdx);
                            }
                            break;
                        case 4:
                            {
                                itemGameData.NotUsing = line.Substring(0, nIdx);
                            }
                            break;
                    }
                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_NationData.Add(itemGameData);
            line = stringReader.ReadLine();
        }
        return true;
    }

       
       

        

    /// <summary>
    /// Uses ordinal, case-sensitive string equality and returns null when no row matches.
    /// </summary>
    static public NationData Get_NationData_byFaceBookStr(string _str)
    {
        foreach (NationData pData in m_NationData)
        {
            if (pData.Nation_Facebook == _str)
            {
                return pData;
            }
        }

        return null;
    }

    /// <summary>
    /// Same rule as the Facebook lookup, applied to the Nation_Iphone column.
    /// </summary>
    static public NationData Get_NationData_byPhoneStr(string _str)
    {
        foreach (NationData pData in m_NationData)
        {
            if (pData.Nation_Iphone == _str)
            {
                return pData;
            }
        }

        return null;
    }

    #endregion

    #region CharacterData

    /// <summary>
    /// Maps a character code to the raw type number from column 1; GetCharacterType translates that
    /// number.
    /// </summary>
    static private Dictionary<int, int> m_CharacterData = new Dictionary<int, int>();

    /// <summary>
    /// Reads two int columns per row. nCode and nPlayerConfirm restart at 0 for each row, so a row
    /// whose code fails to parse is added under key 0. A second such row throws on the duplicate
    /// key and ends loading.
    /// </summary>
    static private bool LoadCharacterData()
    {
        TextAsset data = Resources.Load("attribute/character_attribute_smart") as TextAsset;

        StringReader stringReader = new StringReader(data.text);
        string line = null;
        line = stringReader.ReadLine();
        int parseIndex = 0;
        while (line != null)
        {
            bool bIsStringRead = true;
            int nCode = 0;
            int nPlayerConfirm = 0;
            try
            {
                parseIndex = 0;
                line = line.Trim();
                while (bIsStringRead)
                {
                    int nIdx = line.IndexOf(',');
                    if (nIdx <= 0)
                    {
                        nIdx = line.Length;
                        bIsStringRead = false;            //마지막
                    }

                    switch (parseIndex)
                    {
                        case 0: nCode = int.Parse(line.Substring(0, nIdx)); break;
                        case 1: nPlayerConfirm = int.Parse(line.Substring(0, nIdx)); break;
                    }

                    if (nIdx != line.Length)
                    {
                        line = line.Remove(0, nIdx + 1);        //1을 더한다.
                    }
                    parseIndex++;

                }
            }
            catch (Exception e)
            {
                Debug.Log(parseIndex);
                Debug.Log(e.Message);

            }
            m_CharacterData.Add(nCode, nPlayerConfirm);
            line = stringReader.ReadLine();
        }

        return true;
    }

    /// <summary>
    /// True for any loaded code, whatever type number it carries.
    /// </summary>
    static public bool IsJoyCharacter( int nCode )
    {
        return m_CharacterData.ContainsKey(nCode);
    }

    /// <summary>
    /// Type numbers 0-5 fold pairwise onto three types: 0 and 3 give GoodChar, 1 and 4 give
    /// NormalChar, 2 and 5 give BadChar. An unknown code and any other stored number both return
    /// JoyItemData.Type.Count, so the result does not tell those two cases apart.
    /// </summary>
    static public JoyItemData.Type GetCharacterType(int nCharCode)
    {
        if (!m_CharacterData.ContainsKey(nCharCode))
            return JoyItemData.Type.Count; // for Send CountMenu

        int nType = m_CharacterData[nCharCode];

        switch (nType)
        {
            case 0:
            case 3:
                return JoyItemData.Type.GoodChar;
            case 1:
            case 4:
                return JoyItemData.Type.NormalChar;
            case 2:
            case 5:
                return JoyItemData.Type.BadChar;
            default:
                return JoyItemData.Type.Count; // for Send CountMenu
        }
    }
    #endregion

    /// <summary>
    /// Stage indexes the five-entry array directly, so only 0-4 are valid; other values throw
    /// IndexOutOfRangeException instead of returning false.
    /// </summary>
    static public bool IsMapInStage(int Stage, uint MapCode)
    {
        return m_MapData[Stage].ContainsKey(MapCode);
    }
}
