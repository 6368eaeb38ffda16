/*
 * Empty component: its Start and Update contain no code.
 */
using UnityEngine;

public class Questpickup : MonoBehaviour
{

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
