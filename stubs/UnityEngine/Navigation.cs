// Stand-in for Unity 5's navigation (namespace UnityEngine; engine not served here): no navmesh is baked here, so
// CalculatePath answers the straight line between two points over the active terrain, the other queries find nothing
// (SamplePosition/FindClosestEdge answer false) and agents hold their settings and destination without moving.
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];

        public NavMeshPath() { status = NavMeshPathStatus.PathInvalid; }

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; internal set; }

        public void ClearCorners()
        {
            m_Corners = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The map's navmesh is art that is not here; the active terrain's ground counts as walkable, so a path between
        // two points over it is the straight line.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (path != null) path.ClearCorners();
            if (path == null || !OnTerrain(sourcePosition) || !OnTerrain(targetPosition)) return false;
            path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        static bool OnTerrain(Vector3 p)
        {
            Terrain t = Terrain.activeTerrain;
            if ((object)t == null || (object)t.terrainData == null) return false;
            Vector3 o = t.transform.position;
            Vector3 s = t.terrainData.size;
            return p.x >= o.x && p.x <= o.x + s.x && p.z >= o.z && p.z <= o.z + s.z;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            hit.distance = float.PositiveInfinity;
            return false;
        }

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            hit.distance = float.PositiveInfinity;
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public Vector3 destination { get; set; }
        public bool hasPath { get { return false; } }
        public bool isOnNavMesh { get { return false; } }
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; set; }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathInvalid; } }
        // No path: nothing remains to walk.
        public float remainingDistance { get { return 0f; } }

        // The request is kept; without a navmesh the agent cannot take it.
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return false;
        }

        public void ResetPath() { }
        public void Stop() { }
        public void Resume() { }
    }
}
