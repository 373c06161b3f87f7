// Stand-in for VacuumShaders Curved World's controller: holds the bend the curved-world shaders would read.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public Transform pivotPoint;
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Y;
    }
}
