using UnityEngine;
using GKClient;
using System;
using SELSAVIO;

public class PlayerAvatarItem : ViewListItem
{
	public static String TypeName = "PlayerAvatarItem";

	/// <summary>
	/// icon
	/// </summary>
	public UITexture _ico;

	/// <summary>
	/// Item的id
	/// </summary>
	int id;

	public int avatar { get; set; }

	public PlayerAvatarItem()
	{
	}

	
	public override String Type
	{
		get
		{
			return TypeName;
		}
	}

	/// <summary>
	/// Finds the "ico" child when it was not assigned in the inspector; if it is missing, only an
	/// error is logged.
	/// </summary>
	public override void initUI()
	{
		if (_ico == null)
		{
			var icoGo = transform.Find("ico");
			if (icoGo != null)
			{
				this._ico = (UITexture)icoGo.GetComponent(typeof(UITexture));
			}
			if (icoGo == null || _ico == null)
			{
				Debug.LogError("-----Can't find child 'ico' in ResQuickGetItem!");
			}
		}
		ExtraMethods.Reset(this.transform);
	}

	/// <summary>
	/// Shows the avatar's picture and keeps its id for the use and get messages.
	/// </summary>
	/// <param name="playerAvatar">The avatar to show.</param>
	public void initData(GKClient.PlayerAvatarVO playerAvatar)
	{
		id = playerAvatar.id;
		avatar = playerAvatar.avatar;
		PlayerProxy.Instance.loadHeroAvatar(avatar, this, null, _ico, null, "hero_avatar", true);
	}

	public void onItemUse()
	{
		// Sends the id as a string to the nearest parent that has a clickItemUse handler.
		this.SendMessageUpwards("clickItemUse", id.ToString());
	}

	public void onItemGetUse()
	{
		this.SendMessageUpwards("clickItemGetUse", id.ToString());
	}
}
