using System;
using GKClient;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

public class PlayerProxy : Proxy
{
    public new const string NAME = "PlayerProxy";

    public PlayerVO playerVO = new PlayerVO();

    public PlayerProxy() : base(NAME)
    {
    }

    public static PlayerProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PlayerProxy; }
    }

    public int Avatar
    {
        get { return playerVO.avatar; }
    }

    public string Name
    {
        get { return playerVO.name; }
    }

    public int Level
    {
        get { return playerVO.level; }
    }

    /// <summary>Whether the player has the gold; when not and showTip is set, a toast tells so.</summary>
    public bool HasEnoughGold(int gold, bool showTip = false)
    {
        bool enough = playerVO.gold >= gold;
        if (!enough && showTip)
        {
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.gold.not_enough"), "common_tanhao", 0f);
        }
        return enough;
    }

    /// <summary>Loads the avatar's picture of the given kind into the texture, then hands it to the callback.</summary>
    public void loadHeroAvatar(int avatar, UnityEngine.Object owner, GameObject indicator, UITexture texture, Action<Texture2D> callback, string kind, bool pixelPerfect)
    {
        Texture2D picture = Resources.Load<Texture2D>("Textures/" + kind + "/" + kind + "_" + avatar);
        if (indicator != null) indicator.SetActive(false);
        if (texture != null)
        {
            texture.mainTexture = picture;
            if (pixelPerfect) texture.MakePixelPerfect();
        }
        if (callback != null) callback(picture);
    }
}
