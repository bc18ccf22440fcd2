/*
 * Every spawnTime seconds, places one spwanObject in the first free lane; lanes are z positions
 * taken from spawns. On a coin flip, the object starts at StartX, turned 180 degrees and moving
 * Left, or at EndX with its prefab direction. A lane stays taken until FreeLane is called with its
 * index. MoveInDir receives that index along with a reference to this spawner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject spwanObject;

    public float spawnTime = 5f;
    private float currentTime;

    public float StartX;
    public float EndX;

    public float[] spawns;
    
    private SpawnPoint[] spawnPoints;
    // Start is called before the first frame update
    void Start()
    {
        // Builds one lane per entry in spawns, all starting free.
        spawnPoints = new SpawnPoint[spawns.Length];
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i] = new SpawnPoint(spawns[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= spawnTime)
        {
            // The timer restarts even when every lane is taken and nothing spawns.
            currentTime = 0.0f;
            
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                if (spawnPoints[i].use == false)
                {
                    spawnPoints[i].use = true;
                    GameObject g;
                    // Random.value in 0 to 1 rounds to 1 for about half the draws.
                    if (Mathf.RoundToInt(Random.value) == 1)
                    {
                        g = Instantiate(spwanObject, new Vector3(StartX,transform.position.y, spawnPoints[i].position),
                            Quaternion.identity);
                        g.GetComponent<MoveInDir>().direction = MoveInDir.Direction.Left;
                        g.transform.eulerAngles = new Vector3(0,180,0);
                    }
                    else
                    {
                        g = Instantiate(spwanObject, new Vector3(EndX,transform.position.y, spawnPoints[i].position),
                            Quaternion.identity);
                    }

                    var moveInDir = g.GetComponent<MoveInDir>();
                    moveInDir.spawner = this;
                    moveInDir.Index = i;
                    // Returning after the first free lane limits each tick to one spawn.
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Marks the lane free so a later tick can spawn into it again.
    /// </summary>
    public void FreeLane(int index)
    {
        spawnPoints[index].use = false;
    }
}

public class SpawnPoint
{
    public float position;
    public bool use;

    public SpawnPoint(float position)
    {
        this.position = position;
        use = false;
    }
}
