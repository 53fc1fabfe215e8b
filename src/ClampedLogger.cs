using UnityEngine;

public class ClampedLogger : LoggerBase {

        public int Amount = 10;

        // Use this for initialization
        public void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        {

            // Amount is clamped to 0..10 before logging, so an Amount of 25 logs "A10" and -3 logs
            // "A0".
            int x = Mathf.Clamp(Amount, 0, 10);
            Debug.Log("A" + x);
        }
}
