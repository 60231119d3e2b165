/*
 * On entering the object named "CarStopLvl9", it takes control away from the player, stops the
 * car, hides its first child and plays the Level9Ending cutscene.
 */
using UnityEngine;

public class CarConditioner1 : MonoBehaviour {
public Transform playerPos;
    


    void OnTriggerEnter(Collider other){
        if(other.gameObject.name == "CarStopLvl9"){
               GameManager.instance.car_controls.gameObject.SetActive(false);
            GetComponent<RCC_CarControllerV3>().canControl = false;
            GetComponent<Rigidbody>().isKinematic = false;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level9Ending;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
            transform.GetChild(0).gameObject.SetActive(false);
              GetComponent<Rigidbody>().velocity = Vector3.zero;
              // The zone is switched off at once rather than after a delay, and its map marker is
              // not touched.
              other.gameObject.SetActive(false);

        }
    }
}
