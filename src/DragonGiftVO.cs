/*
 * Tracks one dragon's seven-day summon rewards and purchase configs from server data. Seed builds
 * or refreshes the per-day items and records the latest reached day. SeedDragon links the dragon,
 * whose type picks the purchase id. iapGDS then looks that id up in the configs taken by the last
 * Seed.
 */
using UnityEngine;
using SELSAVIO;
using System.Collections.Generic;
using GKServer;

public class DragonGiftVO : GKClientVO {
    
    private List<DragonRewardItem> _items;
    private List<IapGDS> iap_cfg;
    private int _day;
    public DragonVO dragon;

    public DragonGiftVO():base()
    {
    }

    public void Seed(DragonSevenDaysReward info)
    {
        if (_items == null)
        {
            _items = new List<DragonRewardItem>();
        }
        _day = 0;
        for (int i = 0; i < info.summon_rewards.Count; i++)
        {
            SummonRewardApi summonApi = info.summon_rewards[i];
            DragonRewardItem item = null;
            // Items are created only for indexes not yet in the list. An existing item keeps its
            // day and rewards and only takes the new status, so reward data from a later Seed is
            // not applied to it.
            if (_items.Count <= i)
            {
                item = new DragonRewardItem();
                item.day = i;
                if (summonApi.rewards != null)
                {
                    item.SetReward(summonApi.rewards);
                }
                _items.Add(item);
            }
            else {
                item = _items[i];
            }

            item.status = (DragonRewardItemStatus)summonApi.reward_status;
            if (item.status == DragonRewardItemStatus.AVAILABLE || item.status == DragonRewardItemStatus.CLAIMED)
            {
                // The loop runs in index order, so _day ends as the last index that is available
                // or claimed. For example, claimed, claimed, available, wait gives 2. With no
                // match it stays 0.
                _day = item.day;
            }
        }

        iap_cfg = info.iap_cfg;
	}

    public void SeedDragon(DragonVO dragon)
    {
        this.dragon = dragon;
    }

    public List<DragonRewardItem> itemList
    {
        get { return _items; }
    }

    public bool HasGift
    {
        get {
            bool hasGift = false;
            foreach (DragonRewardItem item in _items)
            {
                if (item.status == DragonRewardItemStatus.AVAILABLE || item.status == DragonRewardItemStatus.WAIT)
                {
                    hasGift = true;
                    break;
                }
            }
            return hasGift;
        }
    }

    public List<IapGDS> iapList
    {
        get { return iap_cfg; }
    }

    public int day
    {
        get { return _day; }
    }

    public bool canClaim
    {
        get{ 
            return true;}
    }
				 
    public static readonly int[] iap_id = new int[]{911000067,911000077,911000078};

    public int iapID
    {
        get
        {
            // DragonType indexes the table directly, so it must be 0 to 2. SeedDragon must have
            // been called first.
            return iap_id[this.dragon.DragonType];
        }
    }

    public IapGDS iapGDS
    {
        get
        {
            // Returns null when no config in the last seeded list carries this id.
            return iapList.Find( i=> i.iap_id == this.iapID);
        }
    }
}
