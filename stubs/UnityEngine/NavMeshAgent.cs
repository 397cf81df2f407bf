// Stand-in for Unity's navigation (NavMeshAgent, NavMeshObstacle): there is no baked NavMesh, so an
// agent walks straight to its destination at its speed, moved by the frame loop.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }

    public class NavMeshAgent : Behaviour
    {
        internal static readonly List<NavMeshAgent> s_agents = new List<NavMeshAgent>();
        Vector3 m_destination;
        bool m_hasPath;

        public NavMeshAgent() { s_agents.Add(this); }

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public Vector3 destination { get { return m_destination; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        internal static void MoveAll(float deltaTime)
        {
            s_agents.RemoveAll(a => a.m_destroyed);
            foreach (NavMeshAgent a in s_agents.ToArray())
            {
                if (!a.enabled || !a.m_hasPath || !a.gameObject.Live) continue;
                Vector3 from = a.transform.position;
                // The agent faces its destination at once and moves at full speed, while Unity's
                // agent turns at angularSpeed and gains speed through acceleration; this loop
                // reads neither of them.
                if (a.m_destination != from) a.transform.rotation = Quaternion.LookRotation(a.m_destination - from);
                a.transform.position = Vector3.MoveTowards(from, a.m_destination, a.speed * deltaTime);
                if (Vector3.Distance(a.transform.position, a.m_destination) <= 1e-4f) a.m_hasPath = false;
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
        public float radius { get; set; } = 0.5f;
    }
}
