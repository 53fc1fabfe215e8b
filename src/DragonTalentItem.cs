/*
 * Represents one talent row. SetData stores the talent, passes it to the view item and disables
 * the use button while the talent is locked, active or cooling down. A click sends OnClickTalent
 * with this item up the hierarchy, where DragonTalentPage handles it.
 */
using UnityEngine;
using SELSAVIO.I18N;
using GKClient;
using SELSAVIO.MVC;


public class DragonTalentItem : MonoBehaviour
{
	public DragonTalentViewItem item;

	public UIButton btnUse;

	public UILabel lblUse;

	public DragonTalentVO vo{ get; set; }

	public void SetData(int stage, DragonTalentVO talent)
	{
		vo = talent;
		this.item.SetData(talent);
		lblUse.text = I18n.T("common.use");
		if(vo.isLock || vo.IsActive || vo.IsCoolDown)
		{
			Utils.disabledButton(btnUse);
		}
		else
		{
			Utils.enabledButton(btnUse);
		}
	}
	
	public void OnClickItem()
	{
		this.SendMessageUpwards("OnClickTalent", this);
	}
}
