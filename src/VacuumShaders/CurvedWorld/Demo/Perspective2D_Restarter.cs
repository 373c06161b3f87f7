/*
 * Reloads the scene at build index 0 when a collider tagged Player enters this object's 2D
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VacuumShaders.CurvedWorld.Demo
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/2D/Restart")]
	public class Perspective2D_Restarter : MonoBehaviour
	{
		void OnTriggerEnter2D(Collider2D other)
		{
			if (other.tag == "Player")
			{
				SceneManager.LoadScene(0);
			}
		}
	}
}
