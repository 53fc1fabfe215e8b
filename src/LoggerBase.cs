using UnityEngine;

/// <summary>
/// Base component for ClampedLogger; its own Awake logs "B".
/// </summary>
public class LoggerBase : MonoBehaviour {
        // Use this for initialization
        void Awake()
        {
            Debug.Log("B");
        }

        // Use this for initialization
        void Start () {
	
	    }
	
	    // Update is called once per frame
	    void Update () {
	
	    }

}
