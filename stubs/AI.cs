// Stand-in for Unity's navigation and scene modules (UnityEngine.AI, UnityEngine.SceneManagement):
// all ground is walkable, agents walk straight to their destination on the level they stand on,
// and a scene load is only recorded for the host.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }
        Vector3 currentVelocity;
        bool velocitySet;

        /// <summary>A velocity set by a script is used for the frame in place of the path's.</summary>
        public Vector3 velocity
        {
            get => currentVelocity;
            set
            {
                currentVelocity = value;
                velocitySet = true;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        internal void Move(float deltaTime)
        {
            if (!velocitySet)
            {
                Vector3 way = destination - transform.position;
                way.y = 0f;
                if (!hasPath || isStopped || way.magnitude < 0.05f)
                {
                    currentVelocity = Vector3.zero;
                    return;
                }
                currentVelocity = way.normalized * speed;
                transform.rotation = Quaternion.LookRotation(way);
                if (way.magnitude <= speed * deltaTime)
                {
                    hasPath = false;
                    transform.position += way;
                    return;
                }
            }
            velocitySet = false;
            transform.position += currentVelocity * deltaTime;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for; the host reads it.</summary>
        public static string RequestedScene;

        public static void LoadScene(string sceneName) => RequestedScene = sceneName;
    }
}
