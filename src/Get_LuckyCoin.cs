/*
 * Shows a lucky-coin count using BallController's number sprites, then destroys itself one second
 * after Start.
 */
using UnityEngine;

public class Get_LuckyCoin : MonoBehaviour
{
    public SpriteRenderer m_Count;
    void OnDestroy()
    {
        m_Count = null;
    }
    void Start()
    {
        Invoke("Del", 1f);
    }

    public void Get_LuckyCoinCount(int _count)
    {
        // A count of 1 uses element 0.
        m_Count.sprite = BallController.Shared.m_NumList[_count - 1];
    }
    void Del()
    {
        Destroy(gameObject);
    }
}
