/*
 * Info panel listing a dragon's limit level at each evolution stage. SetData writes the title with
 * the dragon's name, shows the levels from GetLevelByStage for stages 0 to 2, marks stage 3 as max
 * and then shows the panel. Clicking the panel hides it.
 */
using UnityEngine;
using SELSAVIO.I18N;

public class DragonUpgradeInfo : MonoBehaviour
{
	public UILabel lblUpgradeTitle;
	public UILabel lblUpgrade1;
	public UILabel lblUpgrade2;
	public UILabel lblUpgrade3;
	public UILabel lblUpgrade4;

	private DragonVO dragon;

	public void SetData(DragonVO dragon)
	{
		this.dragon = dragon;

		lblUpgradeTitle.text = I18n.T("common.dragonstage.desc", 
			new System.Collections.Generic.Dictionary<string, object>{{"dragontype", dragon.name}});
		lblUpgrade1.text = I18n.T("common.dragonstage.0") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(0);
		lblUpgrade2.text = I18n.T("common.dragonstage.1") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(1);
        lblUpgrade3.text = I18n.T("common.dragonstage.2") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(2);
		// The last stage has no level lookup and always reads max.
		lblUpgrade4.text = I18n.T("common.dragonstage.3") + ": " + I18n.T("common.max");
		Show();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnClick()
	{
		Hide();
	}
}
