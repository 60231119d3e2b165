/*
 * Stops the player's car when it drives into one of three stop zones, each picked out by its
 * GameObject name. In every branch the on-screen driving controls are hidden, the RCC controller
 * loses input, the car's velocity is zeroed and its first child is hidden. The zone's map marker
 * is switched off and the zone itself is switched off a quarter second later. The plain "CarStop"
 * zone shows an exit button and a level-specific mission brief, while the level 3 and 4 zones hand
 * over to a cutscene on the shared TimelineController.
 */
using UnityEngine;

public class CarConditioner : MonoBehaviour {
    public Transform playerPos;
    public Transform Prisoner1;
    public Transform Lights;
    GameObject colObj; 

    /// <summary>
    /// Each zone is recognised only by its exact object name, so a renamed stop object in the scene
    /// matches no branch and the car keeps driving.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.name == "CarStop"){
               GameManager.instance.car_controls.gameObject.SetActive(false);
            GetComponent<RCC_CarControllerV3>().canControl = false;
            // The rigidbody stays under physics rather than being made kinematic, and its velocity
            // is cleared below, so the car halts where it entered the zone.
            GetComponent<Rigidbody>().isKinematic = false;
            GameManager.instance.CarExitBtn.gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.GetComponent<MapMarker>().isActive = false;
            // Invoke cannot pass arguments, so the zone is kept in colObj for colobj_False to read
            // when the delayed call runs.
            colObj = other.gameObject;
            Invoke("colobj_False",0.25f);
            // The level comes from the PlayerPrefs key "CurentLevel", spelled exactly as stored;
            // for example level 7 gives the restaurant prompt, and any level other than 1, 7 or 9
            // leaves the brief as it was.
            if(PlayerPrefs.GetInt("CurentLevel")==1){
                GameManager.instance.MissionBrief.text = "Go inside and enter into your room!!";
            }
            else if(PlayerPrefs.GetInt("CurentLevel")==7)
            {
                GameManager.instance.MissionBrief.text = "Enter the Restaurant!!";
                
            }
            else if(PlayerPrefs.GetInt("CurentLevel")==9)
            {
                GameManager.instance.MissionBrief.text = "Go Inside!!";
            }
            
        }
        else if(other.gameObject.name == "Level3CarStop"){
              GameManager.instance.car_controls.gameObject.SetActive(false);
            GetComponent<RCC_CarControllerV3>().canControl = false;
            GetComponent<Rigidbody>().isKinematic = false;
            // The cutscene is assigned before Play is called on the same controller.
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level3Arrest;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
            transform.GetChild(0).gameObject.SetActive(false);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
              other.GetComponent<MapMarker>().isActive = false;
            colObj = other.gameObject;
            Invoke("colobj_False",0.25f);
        }
           else if(other.gameObject.name == "Level4CarStop"){
             GameManager.instance.car_controls.gameObject.SetActive(false);
            GetComponent<RCC_CarControllerV3>().canControl = false;
            GetComponent<Rigidbody>().isKinematic = false;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level4Ending;
            GameManager.instance.TimeLtlineController.GetComponent<TimelineController>().Play();
            transform.GetChild(0).gameObject.SetActive(false);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
              other.GetComponent<MapMarker>().isActive = false;
            colObj = other.gameObject;
            Invoke("colobj_False",0.25f);
        }
    }

    /// <summary>
    /// This method is reached only through Invoke by its string name, so renaming it breaks all
    /// three Invoke calls without any compile error.
    /// </summary>
    void colobj_False(){
        colObj.SetActive(false);
    }

    
}
