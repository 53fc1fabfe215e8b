using System;
using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The player's items and the item table's icons.
/// </summary>
public class ItemProxy : Proxy
{
    public new const string NAME = "ItemProxy";

    private readonly Dictionary<int, ItemVO> items = new Dictionary<int, ItemVO>();

    public ItemProxy() : base(NAME)
    {
    }

    public static ItemProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ItemProxy; }
    }

    /// <summary>Takes {item id, count} entries with the new counts.</summary>
    public void Seed(int[][] entries)
    {
        foreach (int[] e in entries) items[e[0]] = new ItemVO(e[0], e[1]);
    }

    /// <summary>The table's item, with no count.</summary>
    public ItemVO getGdsItemVO(int id)
    {
        return new ItemVO(id, 0);
    }

    /// <summary>The player's item, or null when the player has none.</summary>
    public ItemVO getPlayerItemVO(int id)
    {
        ItemVO vo;
        return items.TryGetValue(id, out vo) && vo.count > 0 ? vo : null;
    }

    public int getPlayerItemCount(int id)
    {
        ItemVO vo = getPlayerItemVO(id);
        return vo == null ? 0 : vo.count;
    }

    public string getItemIconName(int id)
    {
        return GDSManager.Instance.itemGDS.Find(i => i.ID == id).ICON;
    }

    public string getItemIconPath(string iconName)
    {
        return "Textures/Items/" + iconName;
    }

    public void loadItemIconTexture2D(string path, Action<Texture2D> callback, GameObject owner = null)
    {
        callback(Resources.Load<Texture2D>(path));
    }

    public int[] GetDragonXpItemList()
    {
        return GDSManager.Instance.itemGDS.FindAll(i => i.TYPE == ItemGDS.TYPE_DRAGON_XP).ConvertAll(i => i.ID).ToArray();
    }

    /// <summary>The item window's data for the dragon's XP items.</summary>
    public QuickWindow.Data getAddDragonXPData(DragonVO dragon, Action onUsed, Func<bool> isFull)
    {
        return new QuickWindow.Data { items = GetDragonXpItemList(), dragon = dragon, onUsed = onUsed, isFull = isFull };
    }

    /// <summary>The item window's data for the soul stones of the dragon's next stage.</summary>
    public QuickWindow.Data GetDragonSoulStoneData(DragonVO dragon)
    {
        return new QuickWindow.Data { items = new[] { dragon.NextNeedUpgradeItem.id }, dragon = dragon };
    }

    public void UseItem(int id, int count, DragonVO dragon, Action success)
    {
        Dictionary<string, object> body = new Dictionary<string, object> { { "item_id", id }, { "count", count } };
        if (dragon != null) body["dragon_id"] = dragon.id;
        NetProxy.Instance.Send("item_use", body, answer => success());
    }
}
