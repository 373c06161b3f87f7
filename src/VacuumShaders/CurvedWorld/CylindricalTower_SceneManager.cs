/*
 * Builds an endless strip of chunks and a set of cars at load. Chunks are recycled: each one
 * passed to DestroyChunk is moved one chunkSize beyond the current last chunk and becomes the new
 * last. Destroyed cars are replaced with a random prefab, so the car count stays constant. Start
 * gathers every distinct shared material in the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Cylindrical Tower/Scene Manager")]
	public class CylindricalTower_SceneManager : MonoBehaviour
	{
		/// <summary>
		/// Static handle to the most recently awakened manager, assigned in Awake.
		/// </summary>
		public static CylindricalTower_SceneManager	get;

		public GameObject[] chunks;
		public GameObject[] cars;

		//Create Chunks in Runtime
		public static float chunkSize = 60;
		public static Vector3 moveVector = new Vector3(-1,0,0);
		public static GameObject lastChunk;

		List<Material>	listMaterials;

		public float speed = 1;

		void Awake()
		{
			get = this;

			for (int i = 0; i < chunks.Length; i++)
			{
				GameObject go = (GameObject)Instantiate(chunks[i]);
				// Centres the strip on the origin using integer division. For example, five chunks
				// give a start of -(5/2) × 60 = -120, so the chunks sit at -120, -60, 0, 60 and
				// 120.
				go.transform.position = new Vector3(-(chunks.Length / 2) * chunkSize + i * chunkSize, 0, 0);
				lastChunk = go;
			}

			for (int i = 0; i < cars.Length; i++)
			{
				Instantiate(cars[i]);
			}
		}

		void Start()
		{
			Renderer[] rends = FindObjectsOfType(typeof(Renderer)) as Renderer[];

			listMaterials = new List<Material>();

			foreach (Renderer rend in rends)
			{
				listMaterials.AddRange(rend.sharedMaterials);
			}

			// Distinct removes materials shared by several renderers, so each appears once.
			listMaterials = listMaterials.Distinct().ToList();
		}

		//Destroy Chunk
		public void DestroyChunk(CylindricalTower_Chunk moveElement)
		{
			Vector3 pos = lastChunk.transform.position;
			pos.x += chunkSize;

			// The recycled chunk becomes the new reference point for the next DestroyChunk call.
			lastChunk = moveElement.gameObject;
			lastChunk.transform.position = pos;
		}

		public void DestroyCar(CylindricalTower_Car car)
		{
			Destroy(car.gameObject);
			// The int overload excludes the maximum, so any index from 0 to cars.Length - 1 can be
			// chosen.
			Instantiate(cars[Random.Range(0, cars.Length)]);
		}
	}
}
