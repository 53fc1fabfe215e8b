/*
 * Logs on NGUI's OnClick message and checks UICamera.hoveredObject, taking no action on it.
 */
using UnityEngine;

/// <summary>
/// 测试挂载NGUI事件脚本
/// </summary>
public class NGUIEventTest : MonoBehaviour {

	
	public void OnClick() 
	{
		Debug.Log("OnClick");

        RaycastHit raycastHit = new RaycastHit();

        // 当前悬停组件
        if (UICamera.hoveredObject != null){
        }
        
        
	}
}
