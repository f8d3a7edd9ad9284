using UnityEngine;


public class WalkController : MonoBehaviour {

    Animator Anim_;

    // Use this for initialization
    void Start () {

        Anim_ = gameObject.GetComponent<Animator>();

        // Set once at start; this script never changes these Animator parameters afterwards.
        Anim_.SetFloat("Speed", 0.2f);
        Anim_.SetBool("Grounded", true);
        Anim_.SetBool("Aim", false);

     
    }
	
	// Update is called once per frame
	void Update () {

	}
}
