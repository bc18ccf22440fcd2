/*
 * Spawns network items at random spawn points on a timer. A spawn needs four things: the timer has
 * passed spawnTime, the item cap is not reached, and both lists are non-empty. A rarity roll then
 * decides whether the randomly picked item appears. Objects are created with Instantiate and then
 * spawned through Mirror, so the spawned objects show up on clients.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using Random = UnityEngine.Random;

public class NetworkSpawner : NetworkBehaviour
{
    [SerializeField] private List<GameObject> items;
    [SerializeField] private List<GameObject> spawnPoints;

    [SerializeField] private int maxItemsToSpawn = 100;
    [SerializeField] [SyncVar] private int itemsSpawned;
    
    [SerializeField] private float spawnTime = 2;
    [SerializeField] [SyncVar] private float curSpawnTime = 0;


    void Update()
    {
        // The [Server] attribute makes the method body run only on the server.
        ServerSpawnerUpdate();
    }

    [Server]
    void ServerSpawnerUpdate()
    {
        Random.seed = (int)System.DateTime.Now.Ticks;
        
        curSpawnTime += Time.deltaTime;

        if (curSpawnTime > spawnTime && itemsSpawned < maxItemsToSpawn && items.Count > 0 && spawnPoints.Count > 0)
        {
            // The count and the timer advance even when the rarity roll fails, so maxItemsToSpawn
            // caps attempts rather than spawned items.
            itemsSpawned += 1;
            curSpawnTime = 0;

            var r = Random.Range(0f, 1f);
            Debug.Log(r);
            var itemIndex = Random.Range(0, items.Count);
            var currentItem = items[itemIndex];
            // An item appears only when r is at least its rarity, so a rarity of 0.7 gives about a
            // 30% chance.
            if (r >= currentItem.GetComponent<ItemHolder>().item.rarity)
            {
                Debug.Log("Spawn Item nau with rarity");
                var pointIndex = Random.Range(0, spawnPoints.Count);
                Debug.LogFormat(" Items {0} spawnPoints {1} item {2} spawnPoint {3}", items.Count, spawnPoints.Count, itemIndex, pointIndex);
                var currentSpawnPoint = spawnPoints[pointIndex];
                SpawnItem(currentItem, currentSpawnPoint);
            }
        }
    }
    
    [Server]
    private void SpawnItem(GameObject item, GameObject spawnPoint)
    {
        GameObject go =
            Instantiate(item, spawnPoint.transform.position,
                Quaternion.identity);
        // Spawning on the server creates the object on every client too.
        NetworkServer.Spawn(go);
    }
}
