using Mirror;
using UnityEngine;

public class NetworkStartGame : MonoBehaviour
{
    NetworkManager manager;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a NetworkManager on the same GameObject; this instance always starts as host.
        manager = GetComponent<NetworkManager>();
        manager.StartHost();
    }
}
