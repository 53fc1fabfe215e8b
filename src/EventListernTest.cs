/*
 * Attaches click handlers to the two assigned buttons in Start: a logging lambda on btn01 and
 * _btnClicked on btn02. Each is a plain assignment to onClick, so it replaces any delegate already
 * there, and both fields must be set.
 */
using UnityEngine;

/// <summary>
/// 测试事件监听器脚本
/// </summary>
public class EventListernTest : MonoBehaviour {

    // 要绑定事件的按钮1
    public Transform btn01;
    // 要绑定事件的按钮2
    public Transform btn02;

    void Start()
    {

        #region 方法1, 使用匿名方法 (推荐)
        UIEventListener.Get(btn01.gameObject).onClick = (GameObject x) =>
        {
            Debug.Log("click");
        };
        #endregion

        #region 方法2, 使用委托方法

        UIEventListener.Get(btn02.gameObject).onClick = _btnClicked;

        #endregion

    }

    /// <summary>
    /// 按钮方法
    /// </summary>
    void _btnClicked(GameObject go)
    {

    }


}
