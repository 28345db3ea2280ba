/// <summary>
/// Holds up to three chosen item codes, with 0 marking an empty slot, and shows their total coin
/// and cash price on four shop text labels. Push and Pop change a slot and then call Refresh, which
/// recomputes both totals and rewrites the labels, so Initialize_UI must run before either of them.
/// Get and Push report an out-of-range index to the server and then fall back to returning 0 or
/// doing nothing.
/// </summary>
public class WishList
{
    SpriteText mCoin_Mine;
    SpriteText mCoin_HowMuchAll;
    SpriteText mCash_Mine;
    SpriteText mCash_HowMuchAll;

    public int m_TotalCoin;
    public int m_TotalCash;

    public int[] m_ItemCodes = new int[3];

    public WishList()
    {
        Clear();
    }

    public void Initialize_UI()
    {
        mCoin_Mine = UnityEngine.GameObject.Find("G5_itemShop_ui_txt_coin0").GetComponent<SpriteText>();
        mCoin_HowMuchAll = UnityEngine.GameObject.Find("G5_itemShop_ui_txt_coin1").GetComponent<SpriteText>();

        mCash_Mine = UnityEngine.GameObject.Find("G5_itemShop_ui_txt_cash0").GetComponent<SpriteText>();
        mCash_HowMuchAll = UnityEngine.GameObject.Find("G5_itemShop_ui_txt_cash1").GetComponent<SpriteText>();

        Refresh();
    }

    public void Clear()
    {
        m_TotalCash = m_TotalCoin = 0;
        for (int j = 0; j < 3; j++)
        {
            m_ItemCodes[j] = 0;
        }
    }

    public bool IsHave(int _ItemCode)
    {
        bool isHave = false;
        for (int j = 0; j < 3; j++)
        {
            // A code of 0 matches any empty slot, so IsHave(0) is true whenever a slot is free.
            if (Get(j) == _ItemCode)
            {
                isHave = true;
                break;
            }
        }

        return isHave;
    }

    public int Get(int _Index)
    {
        if (_Index < 0 || _Index >= 3)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Get_EquipItem Error : " + _Index);
            return 0;
        }
        return m_ItemCodes[_Index];
    }

    public void Pop(int _ItemCode)
    {
        for (int i = 0; i < 3; i++)
        {
            // Only the first slot holding the code is emptied; if the same code sits in two slots,
            // the second copy stays.
            if (_ItemCode == m_ItemCodes[i])
            {
                m_ItemCodes[i] = 0;
                break;
            }
        }
        Refresh();
    }

    public void Push(int _ItemCode, int _Index)
    {
        if (_Index < 0 || _Index >= 3)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Get_EquipItem Error : " + _Index + ",Code " + _ItemCode);
            return;
        }
        m_ItemCodes[_Index] = _ItemCode;
        Refresh();
    }

    public void Refresh()
    {
        m_TotalCoin = 0;
        m_TotalCash = 0;
        for (int j = 0; j < 3; j++)
        {
            int _ItemCode = Get(j);
            if (_ItemCode == 0)
                continue;
            // Items with a positive free-equip count add nothing to either total.
            int remain = GlobalMyInfo.Get_FreeEquipItem(_ItemCode);
            bool isFree = (remain > 0) ? true : false;

            if (isFree)
                continue;

            int coin = DataManager.GetItemData(_ItemCode).mCoin;
            int cash = DataManager.GetItemData(_ItemCode).mCash;
            m_TotalCoin += coin;
            m_TotalCash += cash;
        }
        int _FightCoin = 0;
        // In random-fight mode the fight coin is added to the shown coin total but not to
        // m_TotalCoin.
        if (G5_ItemShop.m_IsRandomFightMode)
        {
            _FightCoin = (DataManager.mFightCoin);
        }

        int _TotalCoin = m_TotalCoin + _FightCoin;
        
        // Non-zero totals get a leading minus to show a cost; for example, coin 300 and cash 0
        // display as -300 and 0.
        string _isM1 = (_TotalCoin == 0) ? "{0}" : "-{0}";
        string _isM2 = (m_TotalCash == 0) ? "{0}" : "-{0}";

        mCoin_Mine.Text = (string.Format("{0}", GlobalMyInfo.m_nCoin));
        mCoin_HowMuchAll.Text = (string.Format(_isM1, _TotalCoin));
        mCash_Mine.Text = (string.Format("{0}", GlobalMyInfo.m_nCash));
        mCash_HowMuchAll.Text = (string.Format(_isM2, m_TotalCash));
    }
}
