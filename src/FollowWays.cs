/*
 * Moves a NavMeshAgent through the children of waypoints, steering every frame toward the current
 * child. Entering a "WayPoint" moves the index on, activates the next child and hides the one just
 * reached.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowWays : MonoBehaviour {
	public Transform waypoints;
	public Transform target;
	int index;
	NavMeshAgent nav;
	// Use this for initialization
	void Start () {
		nav = GetComponent<NavMeshAgent>();
		target = waypoints.GetChild(index);
	}
	
	// Update is called once per frame
	void Update () {
		nav.SetDestination(target.position);

		
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "WayPoint"){
			index ++;
			print("index :  " + index);
			target = waypoints.GetChild(index);
			waypoints.GetChild(index).gameObject.SetActive(true);
			other.gameObject.SetActive(false);
			// The TheifLoose cutscene plays when the third waypoint is reached and again on each
			// waypoint after that.
			if(index >= 3){
				 GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.TheifLoose;
				 GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
			}
		}
	}
}
