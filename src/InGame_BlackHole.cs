/*
 * Removes its own game object whenever Destroy_Object is called.
 */
using UnityEngine;

public class InGame_BlackHole : MonoBehaviour
{
    public void Destroy_Object()
    {
        Destroy(gameObject);
    }
}
