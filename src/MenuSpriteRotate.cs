/*
 * Spins the object about its local z axis at m_rotationSpeed degrees per second, reversed on
 * request. When m_ignoreTimeScale is set, it uses IndependantTimeDelta.Delta instead of
 * Time.deltaTime.
 */
using UnityEngine;

public class MenuSpriteRotate : MonoBehaviour {

    public bool m_reverseRotation = false;                  //逆回転
    public float m_rotationSpeed = 60f;                     //1秒の回転度数
    public bool m_ignoreTimeScale = true;                   //スローを無視するか

    /// <summary>
    /// アップデート
    /// </summary>
    public void Update()
    {
        Spin();
    }

    /// <summary>
    /// 回転処理
    /// </summary>
    private void Spin()
    {
        //逆回転なら回転方向を反転
        float rot = m_reverseRotation ? -m_rotationSpeed : m_rotationSpeed;

        float dt = m_ignoreTimeScale ? IndependantTimeDelta.Delta : Time.deltaTime;

        //1Fあたりの回転度数に回転速度をかけて
        transform.Rotate(0, 0, rot * dt);
    }
}
