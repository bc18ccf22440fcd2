using UnityEngine;


    public class creditsoff : MonoBehaviour
{

        public GameObject gameobject;
        // Update is called once per frame
        void Update()
        {
            // check if the left mouse has been pressed down this frame
            if (Input.GetMouseButtonDown(0))
            {
                // Any left click hides the object this script sits on.
                gameObject.SetActive(false);
        }
        }
}
