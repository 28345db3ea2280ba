/*
 * Keeps map progress for five stages: one MyMap list per stage, built at construction from
 * DataManager's map tables, where each node holds up to five linked map codes. It answers grade
 * lookups, works out which maps are selectable in a stage, counts cleared maps and stars, and
 * writes or reads progress in binary. Most stage-indexed methods report an out-of-range stage to
 * the server and fall back to stage 0. Setting CurrentMapCode also derives the three mode bytes
 * from the code's digits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class MyStage
{
    public byte btMapMode;
    public byte btHintAutoChangeMode;
    public byte btHintMode;
    private int			currentStage;
	private uint 		currentMapCode;						// 마지막으로 출항한 맵

	/// <summary>
	/// Indexed by stage 0..4, with nodes kept in insertion order. The first node added to a stage
	/// is its first node, and Save and Load walk this same order.
	/// </summary>
	private List<MyMap>[]	m_MapPerStage;

    public MyStage()
    {
		m_MapPerStage = new System.Collections.Generic.List<MyMap>[5];
		for(int i=0; i<5; ++i)
		{
			m_MapPerStage[i] = new List<MyMap>();
		}

		//맵 노드 정보는 여기로.
		Dictionary<uint, MapData>[] Maps = DataManager.GetMapData();

		for(int i = 0; i < 5; ++i)
		{
	        foreach(KeyValuePair<uint, MapData> kv  in Maps[i])
	        {
				// Each node is filed by its own Stage field, not by the table index i. Zero link
				// codes are skipped inside AddNode.
				AddNode(kv.Value.Stage, kv.Value.MapCode, kv.Value.GetConnectMapCode(0), kv.Value.GetConnectMapCode(1), kv.Value.GetConnectMapCode(2), kv.Value.GetConnectMapCode(3), kv.Value.GetConnectMapCode(4));
	        }
		}
		ResetData();
    }

	//***************Property ***************
	public int CurrentStage
    {
        get
        { return currentStage; }
        set
        { currentStage = value; }
    }

    public uint CurrentMapCode
    {
        get
		{ return currentMapCode; }
        set
		{ 
			currentMapCode = value; 

			// Drops the base 50000000 and the last four digits, then splits the remaining digits.
			// For example, 51230000 gives 123, so map mode 1, auto-change mode 2 and hint mode 3.
			uint hintMapCode = ((currentMapCode - 50000000) / 10000);
	        btMapMode = (byte)(hintMapCode / 100);
	        btHintAutoChangeMode = (byte)((hintMapCode % 100) / 10);
	        btHintMode = (byte)(hintMapCode % 10);
		}
    }

    public byte HintAutoChangeMode
    {
        get
        { return btHintAutoChangeMode; }
        set
        { btHintAutoChangeMode = value; }
    }

    public byte HintMode
    {
        get
        { return btHintMode; }
        set
        { btHintMode = value; }
    }

	/// <summary>
	/// Clears the current stage and map code, and resets every node in place without removing any.
	/// </summary>
	public void ResetData()
	{
		CurrentStage = 0;
		CurrentMapCode = 0;

		for(int i = 0; i < m_MapPerStage.Length; ++i)
		{
			for(int j = 0; j < m_MapPerStage[i].Count; ++j)
			{
				m_MapPerStage[i][j].ResetData();
			}
		}
	}

	public void AddNode(uint Stage, uint CurrentNode, uint LinkNodeA, uint LinkNodeB, uint LinkNodeC, uint LinkNodeD, uint LinkNodeE)
	{
		// Stage is unsigned here, so only values above 4 are reported, and they are then filed
		// under stage 0.
		if( Stage+1 > 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}

		MyMap mapper = new MyMap();
		mapper.MapCode = CurrentNode;
		if( LinkNodeA != 0)mapper.AddNode(LinkNodeA);
		if( LinkNodeB != 0)mapper.AddNode(LinkNodeB);
		if( LinkNodeC != 0)mapper.AddNode(LinkNodeC);
		if( LinkNodeD != 0)mapper.AddNode(LinkNodeD);
		if( LinkNodeE != 0)mapper.AddNode(LinkNodeE);

		// Only the first node added to each stage is flagged as the first node.
		if(m_MapPerStage[Stage].Count == 0)
		{
			mapper.IsFirstNode = true;
		}
		else
		{
			mapper.IsFirstNode = false;
		}
		m_MapPerStage[Stage].Add(mapper);
	}

	public void CalculateClearGrade()
	{
		MyMap curMap = GetMap(currentMapCode);				// 플레이가 완료되면 CurrentMapCode가 바껴서 임시 저장
        ST<G5_Score_Manager>.inst().CalculateClearGrade();
	}

	public void CheckCurMapGrade()
	{
		// Does nothing when the current map code matches no node.
		MyMap curMap = GetMap(currentMapCode);				// 플레이가 완료되면 CurrentMapCode가 바껴서 임시 저장
		if(curMap != null)
		{
			curMap.CheckAndSetGrade(ST<G5_Score_Manager>.inst().M_eClearGrade);
		}
	}

	// 현재 스테이지의 현재 맵코드 등급
	public MyMap.Grade GetCurMapGrade()
	{
		return GetGrade(currentStage, currentMapCode);
	}

	// 자신의 맵정보 전체 반환
	public MyMap GetCurMap()
	{
		return GetMap(currentMapCode);
	}

	// 해당맵의 맵정보 전체 반환
	public MyMap GetMap(uint uMapCode)
	{
		// Searches all stages in order and returns the first node with the code, or null.
		for (int i = 0; i < 5; ++i)
		{
			foreach (MyMap mymap in m_MapPerStage[i])
			{
				if (mymap.MapCode == uMapCode)
				{
					return mymap;
				}
			}
		}

		return null;
		
	}

	/// <summary>
	/// Searches only the given stage. A code not found there is reported and reads as None.
	/// </summary>
	public MyMap.Grade GetGrade(int Stage, uint MapCode)
	{
		if( Stage+1 > 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}

		foreach(MyMap mymap in m_MapPerStage[Stage])
		{
			if(mymap.MapCode == MapCode)
			{
				return mymap.GetGrade();
			}
		}
		ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("GetGrade() Not Found / Stage : " + Stage + "MapCode :" + MapCode);
		return MyMap.Grade.None;
	}

	public List<MyMap> GetAllMap(int Stage)
	{
		if( Stage+1 > 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}
		if(Stage < 0)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}
		return m_MapPerStage[Stage];
	}

	public int GetmapCount(uint Stage)
	{
		if( Stage+1 > 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}
		return m_MapPerStage[Stage].Count;
	}

	private bool IsExist(ref List<uint> OutSelectMap, uint MapCode)
	{
		foreach(uint v in OutSelectMap)
		{
			if(v == MapCode) return true;
		}
		return false;
	}

	/// <summary>
	/// The first pass adds each stage's first node and every graded map. The second pass adds
	/// ungraded, non-duplicate codes linked from graded maps. For example, a graded A linking an
	/// ungraded B gives [A, B]. A linked code outside this stage reads as None through GetGrade, so
	/// it is added and also reported.
	/// </summary>
	public void GetClearMap(int Stage, out List<uint> OutSelectMap)
	{
		OutSelectMap = new List<uint>();
		if( Stage+1 > 5)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}
		if(Stage < 0)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("AddNode Insert Stage Error : insert Stage : " + Stage);
			Stage = 0;
		}

		// 첫맵 or 플레이한 맵이고
		foreach(MyMap map in m_MapPerStage[Stage])
		{
			if(map.IsFirstNode){OutSelectMap.Add(map.MapCode);}
			else if(map.GetGrade() != MyMap.Grade.None)
			{
				OutSelectMap.Add(map.MapCode);
			}
		}

		// 연결된 맵을 추가로.
		foreach(MyMap map in m_MapPerStage[Stage])
		{
			if(map.GetGrade() != MyMap.Grade.None)
			{
				uint[] Value;
				map.GetLink(out Value);
				// Reads five link entries from the array GetLink fills.
				for(int i=0; i<5; ++i)
				{
					if(Value[i] != 0 && GetGrade(Stage, Value[i]) == MyMap.Grade.None && IsExist(ref OutSelectMap, Value[i])==false)
					{
						OutSelectMap.Add(Value[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the stage, the map code, then each node in stage and list order. Load reads into the
	/// existing nodes in the same order, so both sides must have the same node lists.
	/// </summary>
	public void Save(BinaryWriter Bw)
	{
		Bw.Write((int)currentStage);
		Bw.Write((uint)currentMapCode);

		for(int i = 0; i < 5; ++i)
		{
			for(int j = 0; j < m_MapPerStage[i].Count; ++j)
			{
				m_MapPerStage[i][j].Save(Bw);
			}
		}
	}

	public void Load(BinaryReader Bw)
	{
		CurrentStage = Bw.ReadInt32();
		// Going through the property also recomputes the mode bytes.
		CurrentMapCode = Bw.ReadUInt32();

		for(int i = 0; i < 5; ++i)
		{
			for(int j = 0; j < m_MapPerStage[i].Count; ++j)
			{
				m_MapPerStage[i][j].Load(Bw);
			}
		}

	}

    /// <summary>
    /// True only if every map in the stage is grade S, and true for an empty stage. The index is
    /// not range-checked.
    /// </summary>
    public bool IsPerfectClear(int _Stage)
    {
        foreach (MyMap map in m_MapPerStage[_Stage])
        {
            if(map.GetGrade() != MyMap.Grade.S)
            {
                return false;
            }
        }
        return true;
    }

    public int GetAllMapCount()
    {
        int Stage = 0;
        for (int i = 0; i < m_MapPerStage.Length; ++i)
        {
            if (m_MapPerStage[i] == null) continue;
            Stage += m_MapPerStage[i].Count;
        }
        return Stage;
    }

    public int GetClearMapCount()
    {
        int mapCount = 0;

        for (int i = 0; i < m_MapPerStage.Length; ++i)
        {
            if (m_MapPerStage[i] == null) continue;

            foreach (MyMap map in m_MapPerStage[i])
            {
                if (map.GetGrade() != MyMap.Grade.None)
                {
                    mapCount++;
                }
            }
        }

        return mapCount;
    }

    public int GetAllStarCount()
    {
        // Each map is worth four stars.
        return GetAllMapCount() * 4;
    }

    public int GetClearStarCount()
    {
        int starCount = 0;

        for (int i = 0; i < m_MapPerStage.Length; ++i)
        {
            if (m_MapPerStage[i] == null) continue;

            foreach (MyMap map in m_MapPerStage[i])
            {
                if (map.GetGrade() != MyMap.Grade.None)
                {
                    // A graded map earns its grade's enum value plus one, so a grade with value 2
                    // adds 3.
                    starCount += (int)map.GetGrade() + 1;
                }
            }
        }

        return starCount;
    }

    /// <summary>
    /// True once any map in the stage has a grade.
    /// </summary>
    public bool IsStartStage(int _Stage)
    {
        if (m_MapPerStage[_Stage] == null) return false;
        foreach (MyMap map in m_MapPerStage[_Stage])
        {
            if (map.GetGrade() != MyMap.Grade.None)
            {
                return true;
            }
        }
        return false;
    }
}
