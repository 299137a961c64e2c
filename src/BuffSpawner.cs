/*
 * On Awake, replaces itself with one random prefab from bufs, spawned at its position.
 */
using UnityEngine;

public class BuffSpawner : MonoBehaviour
{
    [SerializeField] GameObject[] bufs;

    private void Awake()
    {
        InitBuff();
    }

    private void InitBuff()
    {
        int index = Random.Range(0, bufs.Length);
        Instantiate(bufs[index], transform.position ,Quaternion.identity);
        Destroy(gameObject);
    }
}
