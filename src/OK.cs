using UnityEngine;
using SELSAVIO.Net;

public class OK : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
