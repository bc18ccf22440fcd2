using Mirror;
using TMPro;
using UnityEngine;

public class NetworkPlayer : NetworkBehaviour
{
   [SerializeField] private TextMeshProUGUI timeText;
   
   // Start is called before the first frame update
   void Start()
   {
      // Needs GameController.Instance already set by its Awake; the server adds this player to the
      // list.
      GameController.Instance.CmdAddClient(this.gameObject);
   }

   // A player whose object goes away leaves the end screen's list.
   void OnDestroy()
   {
      GameController.Instance.CmdRemoveClient(this.gameObject);
   }

   // Update is called once per frame
   void Update()
   {
      if (isLocalPlayer)
      {
         // Only the owning client's label is written.
         timeText.text = GameController.Instance.curPlayTime + " Seconds"; 
      }
      
   }
}
