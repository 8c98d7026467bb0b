/*
 * Unity component whose only behavior is printing the item count of the list handed to OnDoneJSON.
 */
using System;
using System.Collections;




using UnityEngine;
using System.Security.Cryptography.X509Certificates;


public class Cheat : MonoBehaviour { 
	// Use this for initialization
    void Start()
    {
        
    }
    void OnDoneJSON(ArrayList result)
    {
       
        print(result.Count);
    }
}
