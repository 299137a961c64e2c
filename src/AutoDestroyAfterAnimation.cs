/*
 * Removes its own game object from the scene whenever DestroySelf is called.
 */
using UnityEngine;

public class AutoDestroyAfterAnimation : MonoBehaviour
{
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
