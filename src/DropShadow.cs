/*
 * Swings its transform like a pendulum around the parent's origin. Each frame the offset (0,
 * -radius) is rotated by an angle that moves sinusoidally between -maxAngle and +maxAngle degrees,
 * with one full swing every period seconds of unscaled real time.
 */
using UnityEngine;

public class DropShadow : MonoBehaviour {
    Transform trans;

    public float radius = 0.15f;
    public float maxAngle = 45f;    // 一般单位是度数,但在Unity中使用的是弧度，1度约等于0.0174533弧度
    public float period = 2f;       // Unity中是以秒为单位的
    
	void Start () {
        trans = transform;
	}
	
	void Update () {
        // 1秒是2PI(6.28...)弧度, 这里是求1秒走了多少弧度, 即当前时间转为弧度
        float totalAngle = Time.realtimeSinceStartup * 2f * Mathf.PI / period;
        // 算出现在x弧度在Sin曲线的什么位置，求出它的Sin曲线位置, 再乘于弧度单位换算值和调整值, 得到的就是当前弧度的Sin曲线位置
        float curveAngle = Mathf.Sin(totalAngle) * (Mathf.PI / 180f * maxAngle);

        float dx = 0;
        float dy = -radius;

        float sin = Mathf.Sin(curveAngle);
        float cos = Mathf.Cos(curveAngle);


        // With dx = 0 this reduces to (radius·sin, -radius·cos). At a quarter period with the
        // defaults, 45° gives about (0.106, -0.106).
        float x = cos * dx - sin * dy;
        float y = sin * dx + cos * dy;

        trans.localPosition = new Vector3(x, y, 0);
    }
}
