/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class God : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
