// Stand-in for the car controller asset (not served here): the flag the scripts set.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}
