// Stand-in for Curved World's Cylindrical Tower demo pieces: they drift along the scene manager's moveVector and hand themselves back past the far end.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public abstract class CylindricalTower_MoveElement : MonoBehaviour
    {
        protected abstract void PassedFarEnd(CylindricalTower_SceneManager manager);

        protected void Update()
        {
            CylindricalTower_SceneManager m = CylindricalTower_SceneManager.get;
            transform.position += CylindricalTower_SceneManager.moveVector * (m.speed * Time.deltaTime);
            // The manager lays the chunks along x around the origin; one chunk beyond the first is the far end.
            if (transform.position.x <= -(m.chunks.Length / 2 + 1) * CylindricalTower_SceneManager.chunkSize)
                PassedFarEnd(m);
        }
    }

    public class CylindricalTower_Chunk : CylindricalTower_MoveElement
    {
        protected override void PassedFarEnd(CylindricalTower_SceneManager manager) { manager.DestroyChunk(this); }
    }

    public class CylindricalTower_Car : CylindricalTower_MoveElement
    {
        protected override void PassedFarEnd(CylindricalTower_SceneManager manager) { manager.DestroyCar(this); }
    }
}
