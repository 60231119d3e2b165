/*
 * Handles the player's trigger contacts and exposes the latest instance through a static field.
 * Entering the door shows the door button, the "Reach" and "ReachLvl8" zones each play a cutscene,
 * and anything tagged "Trigger" shows the action button. Leaving the door or a trigger hides its
 * button, and leaving the door also closes it.
 */
using UnityEngine;

public class Conditioner : MonoBehaviour {
    public static Conditioner instance;
    public Transform key;
    [HideInInspector]public Collider colObj; 

    void Awake(){
        // If more than one Conditioner wakes, the last one to do so is the one held in instance.
        instance = this;
    }

    void OnTriggerEnter(Collider col){

        if(col.gameObject.name =="Door"){
            GameManager.instance.doorBtn.gameObject.SetActive(true);
        }else if(col.gameObject.name == "Reach" ){
               GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.TheifRunAway;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
        }else if(col.gameObject.name == "ReachLvl8" ){
               GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.EnterPizzaRestaurant;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
        }else if(col.gameObject.tag == "Trigger" ){
            GameManager.instance.Actionbtn.gameObject.SetActive(true);
        }
        
        // Every entered collider is stored here, matched or not, and any exit clears it, so
        // leaving one collider nulls it even while the player is still inside another.
        colObj = col;

    }

    void OnTriggerExit(Collider col){
        if(col.gameObject.name == "Door"){
            GameManager.instance.doorBtn.gameObject.SetActive(false);
            // Closing takes two animator calls: the door's "close" flag is raised and this
            // object's own "open" flag is cleared.
            col.GetComponent<Animator>().SetBool("close", true);
            GetComponent<Animator>().SetBool("open", false);
        }else if(col.gameObject.tag == "Trigger" ){
          GameManager.instance.Actionbtn.gameObject.SetActive(false);
        }
    
        colObj = null;
    }

    void GameOverFun(){
       GameManager.instance.GameOver();
    }
}
