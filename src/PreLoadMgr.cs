/*
 * Caches prefabs loaded from Resources under their path and hands out fresh instances of them.
 * Initialize, guarded by a static flag, loads every path in the built-in list once and, for each,
 * spawns a throwaway copy that is deactivated and destroyed. GetData instantiates a cached prefab
 * at the world origin, loading it first if it is not cached, while FindData returns the cached
 * prefab asset itself rather than a copy. A path that fails to load is reported through the
 * network manager and still stored, with a null object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreLoadMgr : MonoBehaviour
{
    /// <summary>
    /// Pairs an ID with the object loaded for it, which is null when the load failed.
    /// </summary>
    public class PreGameObject
    {
        public GameObject m_pObj;
        public string m_ID;

        public PreGameObject(string _ID, ref GameObject _pObj)
        {
            m_ID = _ID;
            m_pObj = _pObj;
        }
    };

    Dictionary<string, PreGameObject> m_PreLoads = new Dictionary<string, PreGameObject>();
    Vector3 m_InitializePos;

    /// <summary>
    /// Each entry is both the path passed to Resources.Load and the dictionary key later given to
    /// FindData and GetData.
    /// </summary>
    string[] m_strPreFabLists = 	{
         "sound/g5_sound_blockdel"
        , "sound/g5_sound_item_c"
        , "sound/g5_sound_item_h"
        , "sound/g5_sound_item_v"
        , "sound/g5_sound_item_t"
        , "block_prefeb/block_0"
        , "block_prefeb/block_1"
        , "block_prefeb/block_2"
        , "block_prefeb/block_3"
        , "block_prefeb/block_4"
        , "block_prefeb/block_6"
        , "block_prefeb/block_7"
        , "block_prefeb/block_8"
        , "block_prefeb/block_9"
        , "block_prefeb/block_10"
        , "block_prefeb/block_11"
        , "block_prefeb/board_ad_0"
        , "block_prefeb/board_ad_1"
        , "block_prefeb/board_ad_2"
        , "block_prefeb/board_ad_3"
        , "block_prefeb/board_ad_4"
        , "block_prefeb/board_ad_5"
        , "block_prefeb/board_ad_6"
        , "block_prefeb/board_ad_7"
        , "block_prefeb/board_ad_8"
        , "block_prefeb/board_ad_9"
        , "block_prefeb/board_ad_10"
        , "block_prefeb/board_ad_11"
        , "block_prefeb/board_non_0"
        , "block_prefeb/board_non_1"
        , "block_prefeb/board_non_2"
        , "block_prefeb/board_multi"
        , "block_prefeb/iblock_c"
        , "block_prefeb/iblock_h"
        , "block_prefeb/iblock_v"
        , "block_prefeb/iblock_t"
        , "block_prefeb/iblock_c1"
        , "block_prefeb/iblock_h1"
        , "block_prefeb/iblock_v1"
        , "block_prefeb/iblock_t1"
        , "block_prefeb/iblock_t2"
        , "block_prefeb/iblock_t3"
        , "block_prefeb/iblock_t4"
        , "block_prefeb/iblock_t5"
        , "block_prefeb/Mgr_Spare"
        
        , "effect_prefab/g5_bell_in_ef"
        , "effect_prefab/g5_block_del_ef_0"
        , "effect_prefab/g5_block_del_ef_1"
        , "effect_prefab/g5_block_del_ef_2"
        , "effect_prefab/g5_block_del_ef_3"
        , "effect_prefab/g5_block_del_ef_4"
        , "effect_prefab/g5_block_del_ef_5"
        , "effect_prefab/g5_block_del_ef_6"
        , "effect_prefab/g5_block_del_ef_7"
        , "effect_prefab/g5_block_del_ef_8"
        , "effect_prefab/g5_block_del_ef_9"
        , "effect_prefab/g5_block_del_ef_10"
        , "effect_prefab/g5_block_del_ef_11"
        , "effect_prefab/g5_board_del_ef_1"
        , "effect_prefab/g5_board_del_ef_2"
        , "effect_prefab/g5_board_del_ef_3"
        , "effect_prefab/g5_block_hurry"
        , "effect_prefab/g5_block_change"
        , "effect_prefab/g5_bomb_ef_0"
        , "effect_prefab/g5_bomb_ef_1"
        , "effect_prefab/g5_bomb_ef_2"
        , "effect_prefab/g5_bomb_ef_4"

        , "effect_prefab/g5_combo_light_ef"
        , "effect_prefab/g5_combo_num_1"
        , "effect_prefab/g5_combo_num_2"
        , "effect_prefab/g5_combo_num_3"
        , "effect_prefab/g5_combo_num_4"
        , "effect_prefab/g5_item_born"
        , "effect_prefab/g5_item_del_c"
        , "effect_prefab/g5_item_del_c1"
        , "effect_prefab/g5_item_del_h"
        , "effect_prefab/g5_item_del_h1"
        , "effect_prefab/g5_item_del_v"
        , "effect_prefab/g5_item_del_v1"
        , "effect_prefab/g5_item_del_t"
        , "effect_prefab/g5_item_del_t1"
        , "effect_prefab/g5_item_del_t2"
        , "effect_prefab/g5_layer_del_ef_0"
        , "effect_prefab/g5_hint_ef"
        , "effect_prefab/g5_start_ef"
        , "effect_prefab/g5_mix_ef"
        , "effect_prefab/g5_gameclear"
        , "effect_prefab/g5_gameend"
        , "effect_prefab/g5_warning"
        , "effect_prefab/g5_multi_rank1"
        , "effect_prefab/g5_multi_rank2"
        , "effect_prefab/g5_nostop_clear"
        , "effect_prefab/g5_emblem_get"
        , "effect_prefab/g5_timeup"
        , "effect_prefab/g5_left_1"
        , "effect_prefab/g5_left_2"
        , "effect_prefab/g5_left_3"
        , "effect_prefab/g5_left_4"
        , "effect_prefab/g5_left_5"

        , "effect_prefab/g5_item_in"
        , "effect_prefab/g5_select"
        , "sound/g5_sound_shuffle"
        , "sound/g5_sound_bombget"

        , "sound/g5_se_starttime"

    };

    /// <summary>
    /// Static, so it is shared by every PreLoadMgr instance, while the dictionary belongs to each
    /// instance.
    /// </summary>
    static bool m_IsInitialize = false;
    public void Initialize()
    {
        if (m_IsInitialize)
            return;

        // Position for the throwaway copies made by Create.
        m_InitializePos = new Vector3(-20.0f, -20.0f, -50.0f);

        // Replaces the dictionary, discarding any entries that Create or GetData added before
        // Initialize.
        m_PreLoads = new Dictionary<string, PreGameObject>();

        for (int i = 0, num = m_strPreFabLists.Length; i < num; i++)
            Create(m_strPreFabLists[i], true);

        m_IsInitialize = true;
    }

    public GameObject FindData(string _ID)
    {
        // Returns the cached asset itself; InstantPrefabMgr reads its position as an offset.
        if (m_PreLoads.ContainsKey(_ID))
            return m_PreLoads[_ID].m_pObj;


        return null;
    }

    public void Create(string _ID, bool _PretInstantiate)
    {
        GameObject _pObj = FindData(_ID);
        // An ID cached with a loaded object returns early, so it is not loaded twice.
        if (_pObj != null)
            return;

        _pObj = (GameObject)Resources.Load(_ID);

        if (_pObj == null)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Error! Initialize :" + _ID);
        }

        PreGameObject _GameObject = new PreGameObject(_ID, ref _pObj);

        if (_PretInstantiate == true && _pObj != null)
        {
            // The copy is spawned at m_InitializePos, renamed, deactivated and passed to Destroy,
            // which Unity carries out at the end of the frame; only the loaded asset stays cached.
            GameObject _Test = (GameObject)Instantiate(_pObj, m_InitializePos, Quaternion.identity);

            _Test.name = "preload";

            _Test.active = false;

            Destroy(_Test);
        }

        m_PreLoads.Add(_ID, _GameObject);
    }

    public GameObject GetData(string _ID)
    {
        // This only reports the missing Initialize; the method carries on and loads on demand.
        if (m_IsInitialize == false)
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("First,  call the PreLoadMgr.Initialize()!!! ");

        GameObject _pObj = FindData(_ID);

        if (_pObj == null)
        {
            // Loads an uncached ID on demand, without the throwaway copy.
            Create(_ID, false);
        }

        // The second FindData sees the entry Create just added; the result is a new instance at
        // the origin with identity rotation, which InstantPrefabMgr then moves.
        _pObj = (GameObject)Instantiate(FindData(_ID), Vector3.zero, Quaternion.identity);
        return _pObj;
    }
};
