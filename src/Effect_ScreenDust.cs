/*
 * Clears the manager's screen-dust flag and destroys this object, or plays the ball-shoot sound.
 */
using UnityEngine;

public class Effect_ScreenDust : MonoBehaviour
{

    public void Destroy_Dust()
    {
        InGame_Manager.Shared.m_isShowScreenDust = false;
        Destroy(gameObject);
    }

    public void Show_Sound()
    {
        SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_BallShoot);
    }
}
