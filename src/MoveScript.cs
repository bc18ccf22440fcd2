using UnityEngine;
using Mirror;

public class MoveScript : NetworkBehaviour
{
    public Vector3[] points;
    Vector3 activePoint;
    public float speed;
    public int maxPoints;
    int counter = 0;

    // Start is called before the first frame update
    void Start()
    {
        activePoint = points[0];
    }

    // Update is called once per frame
    void Update()
    {
        // Wraps before indexing, so points 0 to maxPoints - 1 are used. maxPoints must not exceed
        // points.Length.
        if (counter >= maxPoints)
        {
            counter = 0;
        }
        // MoveTowards lands exactly on the target, so exact equality works here.
        if (transform.position == activePoint)
        {
            activePoint = points[counter];
            counter++;
        }

        float amount = speed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, activePoint, amount);
        Debug.Log(counter);
    }
}
