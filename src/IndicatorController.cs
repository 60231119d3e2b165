/*
 * Adds the assigned transform to the GameManager's indicator list while this component is enabled
 * and removes it on disable, passing the type enum as an int.
 */
using UnityEngine;

public class IndicatorController : MonoBehaviour {
	public Transform t;
	public IndicatorType type; 
	private void OnEnable(){
		// Nothing is added when t is unassigned.
		if(t){
			ShowIndicator(t);
		}
	}
	private void OnDisable(){
		if (t) {
			Remove(t);
		}
	}

	public void ShowIndicator(Transform t)
	{
		GameManager.instance.Indicator.AddIndicator (t, (int)type);
	}	
	public void Remove(Transform t)
	{
		GameManager.instance.Indicator.RemoveIndicator (t);
	}
}
