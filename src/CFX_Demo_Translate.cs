using UnityEngine;
using System;



public class CFX_Demo_Translate : MonoBehaviour
{
	public bool gravity;
	public float speed=30;
    public Vector3 rotation=Vector3.forward;
    public Vector3 axis=Vector3.forward;
	
	private Vector3 dir;

    // Use this for initialization
    void Start()
    {
        // Random Euler angles from 0 to 360 on each axis.
        dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
        // The component-wise scale keeps only the axes enabled in rotation, e.g. (0,1,0)
        // randomizes yaw alone.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }
	// Update
    void Update()
    {
		//On synchronise le mouvement Ã  l'affichage (suivre le FPS)
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
		
    }
}
