/*
 * Forwards each OnGUI pass to the Reporter cached from this GameObject in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	Reporter reporter;

	void Awake(){
		reporter = gameObject.GetComponent<Reporter>();
	}
	
	void OnGUI(){
		reporter.OnGUIDraw();
	}
}
