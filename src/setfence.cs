/*
 * At start, finds objects tagged "oldFence" and "NewFence" and gives each new fence the position,
 * rotation and scale of the old fence at the same index. The pairs follow the order the two
 * searches return.
 */
using UnityEngine;

public class setfence : MonoBehaviour {

	public GameObject[] oldFences;
	public GameObject[] newFences;
	// Use this for initialization
	void Start () {

		oldFences = GameObject.FindGameObjectsWithTag ("oldFence");
		newFences = GameObject.FindGameObjectsWithTag ("NewFence");
	

		// Bounded by the old fence count, so there must be at least as many new fences as old
		// ones.
		for (int i = 0; i < oldFences.Length; i++) {

			newFences [i].gameObject.transform.position = oldFences [i].gameObject.transform.position;
			newFences [i].gameObject.transform.rotation = oldFences [i].gameObject.transform.rotation;
			newFences [i].gameObject.transform.localScale = oldFences [i].gameObject.transform.localScale;

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
