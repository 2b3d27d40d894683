// Stand-in for Unity 4's UnityEngine.NavMeshAgent: settings and destination kept, no path finding.
namespace UnityEngine
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        LowQualityObstacleAvoidance = 1,
        MedQualityObstacleAvoidance = 2,
        GoodQualityObstacleAvoidance = 3,
        HighQualityObstacleAvoidance = 4,
    }

    public class NavMeshAgent : Behaviour
    {
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public float speed { get; set; } = 3.5f;
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public Vector3 destination { get; private set; }

        /// <summary>The agent moves only where the host puts it, so its next position is where it stands.</summary>
        public Vector3 nextPosition => transform.position;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>The agent never walks by itself, so stopping and resuming change nothing.</summary>
        public void Stop()
        {
        }

        public void Resume()
        {
        }
    }
}
