/*
 * Runs the round timer as a scene-wide singleton and ends the round by freezing player movement,
 * hiding the item spawner and listing each player's points. Players join and leave the list
 * through commands. Item pickups are removed through CmdDestroyObject, which relays the destroy to
 * all clients. Every instance counts curPlayTime down in Update, and once it reaches zero the
 * server broadcasts the end screen.
 */
using System.Collections.Generic;
using Mirror;
using TMPro;
using UnityEngine;

public class GameController : NetworkBehaviour
{
    [Tooltip("Play Time in Seconds")]
    public float playTime = 120;
    
    private static GameController _instance;

    public static GameController Instance
    {
        get { return _instance; }
    }

    public List<GameObject> players;

    public GameObject endGameCanvas;

    public TextMeshProUGUI winnerText;

    public GameObject itemSpawner;

    [SyncVar] 
    public float curPlayTime;

    public bool gameEnded = false;
    

    void Awake()
    {
        // A second controller destroys its own object, so Instance keeps pointing at the first
        // one.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
        curPlayTime = playTime;
    }

    // Update is called once per frame
    private void Update()
    {
        // The round ends once: the server sends the end game RPC a single time.
        if (gameEnded)
        {
            return;
        }
        if (curPlayTime > 0)
        {
            curPlayTime -= Time.deltaTime;
            return;
        }
        else
        {
            // Clamps overshoot: 0.01 left minus a 0.016 s frame gives -0.006, which is shown as 0.
            curPlayTime = 0;
            gameEnded = true;
        }

        if (gameEnded && isServer)
        {
            RpcEndGameOnClient();
        }
    }

    [Command]
    public void CmdAddClient(GameObject player)
    {
        players.Add(player);
    }
    [Command]
    public void CmdDestroyObject(GameObject gameObject)
    {
        // Ignores null and any object without an ItemHolder, so only item pickups get destroyed
        // this way.
        if (gameObject == null || gameObject.GetComponent<ItemHolder>() == null)
        {
            return;
        }
        RpcDestroyOnClient(gameObject);
    }

    [ClientRpc]
    public void RpcDestroyOnClient(GameObject gameObject)
    {
        Destroy(gameObject);
    }

    [ClientRpc]
    public void RpcEndGameOnClient()
    {
        var text = "";
        // Builds one "name: points" line per player in list order.
        foreach (var player in players)
        {
            player.GetComponent<CharacterMovement>().enabled = false;
            itemSpawner.SetActive(false);
            text += player.name + ": " + player.GetComponent<PlayerController>().points + "\n";
        }
        winnerText.text = text;
        endGameCanvas.SetActive(true);
    }

    [Command]
    public void CmdRemoveClient(GameObject player)
    {
        players.Remove(player);
    }
}
