/*
 * Steers a navmesh agent toward objects tagged Item. In the foundrandomItem state it searches
 * again every frame and heads for the nearest one. In the moveToGoal state it heads for whatever
 * target was last set. The tagged list is rebuilt at each search, so items added or removed at
 * runtime are picked up.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIMove : MonoBehaviour
{
    public NavMeshAgent agent;
    public GameObject target;
    public GameObject gaol;

    public PlayerController playerController;

    public AIState aiState;

    public GameObject[] allItems;

    private void Start()
    {
        allItems = GameObject.FindGameObjectsWithTag("Item");
    }

    // Update is called once per frame
    void Update()
    {
        if (aiState == AIState.foundrandomItem)
        {
            target = FindClosestIem();
            
            // No tagged item left: the agent keeps its last destination.
            if (target != null)
            {
                agent.SetDestination(target.transform.position);
            }
            
        }

        if(aiState == AIState.moveToGoal)
        {
            agent.SetDestination(target.transform.position);
        }
        
    }

    public GameObject FindClosestIem()
    {

        allItems = GameObject.FindGameObjectsWithTag("Item");

        GameObject closest = null;
        // Starting at infinity makes the first item always the closest so far; with no tagged
        // items the loop never runs and null is returned.
        float distance = Mathf.Infinity;
        
        foreach(GameObject item in allItems)
        {
            float curDis = Vector3.Distance(item.transform.position, transform.position);

            // Strict comparison keeps the first of several equally distant items.
            if(curDis < distance)
            {
                distance = curDis;
                closest = item;
            }
        }

        return closest;

    }

    
}
