using UnityEngine;

public class Player : MonoBehaviour
{
   public float maxTragkraft = 10;
   public float curTrag;
   // Start is called before the first frame update
   void Start()
   {
       
   }

   // Update is called once per frame
   void Update()
   {
      
   }

   public void Hit()
   {
      // A hit resets curTrag to zero.
      curTrag = 0;
   }

   public void Erwisch()
   {
      
   }
}
