// Stand-in for the Unreal FPS asset's AI spawn manager (UnrealFPS.AI): it spawns its enemy at its
// own place when it starts, after the level starter has chosen the enemy and the covers' looks.
using UnityEngine;

namespace UnrealFPS.AI
{
    public class AISpawnManager : MonoBehaviour
    {
        public GameObject _AI;
        public GameObject[] my_cover;

        void Start()
        {
            if (_AI != null) Instantiate(_AI, transform.position, transform.rotation);
        }
    }
}
