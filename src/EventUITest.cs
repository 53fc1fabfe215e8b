/*
 * Registers BtnClicked on the assigned UIButton's onClick list in Awake, so _btn must be set
 * beforehand.
 */
using UnityEngine;

/// <summary>
/// 测试挂挂载UltimateEnhacements脚本
/// </summary>
public class EventUITest : MonoBehaviour {

    public UIButton _btn;

    void Awake()
    {
        //绑定按钮
        EventDelegate.Add(_btn.onClick, BtnClicked);
    }

    void BtnClicked()
    {
        
    }


}
