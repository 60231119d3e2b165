/*
 * Drives a guard that looks for targets and chases them on the NavMesh. A coroutine rescans every
 * 0.2 seconds for colliders on targetMask that lie inside the view cone and have no obstacle in
 * the line of sight. The first one seen becomes Target and is chased at speed 7, and Update steers
 * toward Target every frame or stops the agent when there is none. After losing sight, LostTarget
 * waits LostTime seconds before switching back to walking at speed 4. Entering a waypoint moves
 * the shared GameManager waypoint counter on and pauses the guard briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FieldOfView : MonoBehaviour {
    public float viewRadius;
	[Range(0,360)]
	public float viewAngle;

	public LayerMask targetMask;
	public LayerMask obstacleMask;
    NavMeshAgent nav;
    Animator anim;
    public Transform Target;
    Collider colObj;
    Transform PlayerTarget;
    bool Lost;
    bool detect;
	bool gameOver;
	

	public List<Transform> visibleTargets = new List<Transform>();
 
    public float LostTime = 5;

    void Start() {
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        StartCoroutine("FindTargetsWithDelay", .2f);
	}
    void Update(){
        // The implicit bool on a Unity object is false for both null and destroyed targets, and in
        // that case the speed is forced to zero on every frame.
        if(Target){
            nav.SetDestination(Target.position);
        }else{
            anim.SetBool("Run",false);
            anim.SetBool("Walk",false);
            nav.speed = 0;
        }
       
    }
	
	IEnumerator FindTargetsWithDelay(float delay) {
		while (true) {
			yield return new WaitForSeconds (delay);
			FindVisibleTargets ();
		}
	}

	void FindVisibleTargets() {
		visibleTargets.Clear ();
		Collider[] targetsInViewRadius = Physics.OverlapSphere (transform.position, viewRadius, targetMask);

		for (int i = 0; i < targetsInViewRadius.Length; i++) {
			Transform target = targetsInViewRadius [i].transform;
			Vector3 dirToTarget = (target.position - transform.position).normalized;
			// Half the angle is allowed on each side of forward, so a viewAngle of 90 accepts
			// targets up to 45 degrees off centre.
			if (Vector3.Angle (transform.forward, dirToTarget) < viewAngle / 2) {
				float dstToTarget = Vector3.Distance (transform.position, target.position);

				// The ray stops at the target's distance, so obstacles lying beyond the target do
				// not hide it.
				if (!Physics.Raycast (transform.position, dirToTarget, dstToTarget, obstacleMask)) {
					visibleTargets.Add (target);
				}
			}
		}
        if(visibleTargets.Count >0){
            // Only the first visible target, in OverlapSphere order, is chased.
            PlayerTarget = visibleTargets[0];
        }else{
            PlayerTarget = null;
        }     
        if(PlayerTarget){
            detect = true;
            // A sighting ends the wait of a LostTarget, so the next loss starts a new one.
            StopCoroutine("LostTarget");
            Lost = false;
            anim.SetBool("Run",true);
            nav.speed = 7;
            Target = PlayerTarget;
			if(Vector3.Distance(transform.position,Target.position)<= 2){
				print("Pkrloo");
				if(!gameOver){
					gameOver = true;
				}
			}
			

        } else{
            // Because detect is cleared here, this branch runs once per loss, and the Lost flag
            // keeps a second wait from starting while one is already pending.
            if(!PlayerTarget  && detect){
                Target = null;
                detect = false;
                if(!Lost){
                    // The coroutine is started by its string name so that the
                    // StopCoroutine("LostTarget") call in the sighting branch can cancel it.
                    StartCoroutine("LostTarget");
                }
            }
        }
	}
    IEnumerator  LostTarget(){
        Lost = true;
        yield return new WaitForSeconds(LostTime);
        // Lost and detect are checked again after the wait, because a sighting during the wait
        // clears Lost and must cancel the return to walking.
        if(Lost && !detect){
            PlayerTarget = null;
            anim.SetBool("Run",false);
            anim.SetBool("Walk",true);
            nav.speed = 4;
            Lost = false;
        }
    }
	/// <summary>
	/// Turns a yaw angle into a unit vector on the XZ plane, with 0 degrees along +Z and 90 along
	/// +X, so a global 90 gives (1,0,0); a local angle is first offset by the object's Y rotation.
	/// </summary>
	public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal) {
		if (!angleIsGlobal) {
			angleInDegrees += transform.eulerAngles.y;
		}
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad),0,Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "WayPoint"){
            colObj = other;
			colObj.GetComponent<BoxCollider>().enabled = false;
            // The counter wraps around: with MaxWayPoints set to 4 it runs 0, 1, 2, 3 and then
            // returns to 0.
            if(GameManager.instance.wayPointCount < GameManager.instance.MaxWayPoints-1){
				GameManager.instance.wayPointCount ++;
			}else{
				GameManager.instance.wayPointCount = 0;
			}
			nav.speed = 0;
			anim.SetBool("Walk",false);
			// The guard pauses for 2.5 seconds, and the waypoint's collider comes back two seconds
			// after walking resumes.
			Invoke("Re_Target",2.5f);
			Invoke("Re_Enable_Col",4.5f);
		}
	}
    void Re_Enable_Col(){
        colObj.GetComponent<BoxCollider>().enabled = true;
    }

	public void  Re_Target(){
		nav.speed = 4;
        anim.SetBool("Walk",true);
	}

}
