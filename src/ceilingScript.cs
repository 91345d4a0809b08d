using UnityEngine;

public class ceilingScript : MonoBehaviour {
	GameObject nobj;
	Ninja nj;
	EdgeCollider2D ec;
	// Use this for initialization
	void Start () {
		nobj = GameObject.Find ("NinjaMain");
		nj = nobj.GetComponent<Ninja> ();
		ec = GetComponent<EdgeCollider2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The collider is off while b_Start is set, so a hero revived 10 units up can drop through
		// it.
		if (nj.b_Start) {
			ec.enabled = false;
		}else{
			ec.enabled = true;
		}
	}
}
