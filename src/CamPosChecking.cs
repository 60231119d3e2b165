/*
 * Each frame, eases this object toward one of six anchor points, picked by which child of the
 * customization panel is active. Anchors are the children of the parent's third child, matched to
 * panel children by the same index.
 */
using UnityEngine;

public class CamPosChecking : MonoBehaviour {

	private void Update () 
	{	
		
		// Earlier checks take precedence, so if several panel children are active, the lowest
		// index decides the target.
		if (GameManager.instance.CustomizationPanel.transform.GetChild (0).gameObject.activeInHierarchy) 
		{			

			// Unity's Vector3 inequality is approximate, so once the object is within a tiny
			// distance of the anchor, movement stops.
			if (transform.position != transform.parent.GetChild (2).GetChild (0).position) 
			{	

				// Lerp covers a fraction deltaTime*2 of the remaining gap, so the approach slows
				// as it nears; at 60 fps that is about 3.3% per frame, and Lerp clamps the
				// fraction at 1 if deltaTime reaches 0.5.
				transform.position = Vector3.Lerp(transform.position, transform.parent.GetChild (2).GetChild (0).position, Time.deltaTime * 2f);
			}
		}
		else if (GameManager.instance.CustomizationPanel.transform.GetChild (1).gameObject.activeInHierarchy) 
		{			

			if (transform.position != transform.parent.GetChild (2).GetChild (1).position) 
			{	

				transform.position = Vector3.Lerp (transform.position, transform.parent.GetChild (2).GetChild (1).position, Time.deltaTime * 2f);
			}
		}
		else if (GameManager.instance.CustomizationPanel.transform.GetChild (2).gameObject.activeInHierarchy) 
		{			

			if (transform.position != transform.parent.GetChild (2).GetChild (2).position) 
			{	

				transform.position = Vector3.Lerp (transform.position, transform.parent.GetChild (2).GetChild (2).position, Time.deltaTime * 2f);
			}
		}
		else if (GameManager.instance.CustomizationPanel.transform.GetChild (3).gameObject.activeInHierarchy) 
		{			

			if (transform.position != transform.parent.GetChild (2).GetChild (3).position) 
			{	

				transform.position = Vector3.Lerp (transform.position, transform.parent.GetChild (2).GetChild (3).position, Time.deltaTime * 2f);
			}
		}
		else if (GameManager.instance.CustomizationPanel.transform.GetChild (4).gameObject.activeInHierarchy) 
		{			

			if (transform.position != transform.parent.GetChild (2).GetChild (4).position) 
			{	

				transform.position = Vector3.Lerp (transform.position, transform.parent.GetChild (2).GetChild (4).position, Time.deltaTime * 2f);
			}
		}
		else if (GameManager.instance.CustomizationPanel.transform.GetChild (5).gameObject.activeInHierarchy) 
		{			

			// Last case: if none of the six panel children is active, no branch runs and the
			// object stays where it is.
			if (transform.position != transform.parent.GetChild (2).GetChild (5).position) 
			{	

				transform.position = Vector3.Lerp (transform.position, transform.parent.GetChild (2).GetChild (5).position, Time.deltaTime * 2f);
			}
		}

		
	}
}
