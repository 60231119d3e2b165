using UnityEngine;

// The cutscenes, each the child of the same number under the TimelineController.
public enum Cutscene
{
    WakeUp, EnterCar1, ExitCar1, EnterCar2, ExitCar2, SitInOffice, Level3Starting, Level3Arrest,
    Level4Starting, Level4Ending, Clue1, Clue2, TheifSpotted, TheifRunAway, TheifLoose, TheifCaught,
    EnterPizzaRestaurant, Level9Starting, Level9Ending, Level10Dinner
}

public class TimelineController : MonoBehaviour
{
    public Cutscene Cutscene;

    // Plays the timeline of Cutscene: its child is shown and the others hidden.
    public void Play()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == (int)Cutscene);
        }
    }
}
