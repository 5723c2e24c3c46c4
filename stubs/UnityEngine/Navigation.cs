// Stand-in for the Unity engine: navigation. The navigation mesh is the whole ground plane y = 0;
// agents walk straight to their destination.
namespace UnityEngine.AI
{
    /// <summary>
    /// Agents move at constant speed in a straight line to their target and snap to face it,
    /// ignoring acceleration, angularSpeed, stoppingDistance and every area mask, unlike Unity's
    /// agents, which steer along a baked mesh.
    /// </summary>
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position, normal;
        public float distance;
        public bool hit;
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
        internal bool Straight(Vector3 source, Vector3 target)
        {
            corners = new[] { source, target };
            status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Finds the point of the ground under (or over) the source within maxDistance.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            float distance = Mathf.Abs(sourcePosition.y);
            if (distance > maxDistance)
            {
                hit = new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), distance = float.PositiveInfinity };
                return false;
            }
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), normal = Vector3.up, distance = distance, hit = true };
            return true;
        }

        /// <summary>
        /// This always succeeds with two corners, unlike Unity, which can report a partial or
        /// invalid path.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            return path.Straight(sourcePosition, targetPosition);
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f, stoppingDistance;
        public bool isStopped, updateRotation = true;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination { get { return hasTarget ? target : transform.position; } set { SetDestination(value); } }
        /// <summary>Distance left to the destination over the ground; 0 with none.</summary>
        public float remainingDistance
        {
            get
            {
                if (!hasTarget) return 0f;
                Vector3 p = transform.position;
                return new Vector2(target.x - p.x, target.z - p.z).magnitude;
            }
        }

        /// <summary>Paths are computed at once, so none is ever pending.</summary>
        public bool pathPending => false;
        public bool hasPath => hasTarget;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            this.target = target;
            hasTarget = true;
            return true;
        }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { return path.Straight(transform.position, targetPosition); }

        internal override void EngineUpdate(float deltaTime)
        {
            if (!hasTarget || isStopped) return;
            Vector3 p = transform.position;
            Vector3 to = new Vector3(target.x - p.x, 0f, target.z - p.z);
            float distance = to.magnitude;
            if (distance < 1e-4f) return;
            transform.position = p + to * (Mathf.Min(distance, speed * deltaTime) / distance);
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
        }
        internal override void EnabledChanged() { if (!enabled) hasTarget = false; }
        internal override void OnCloned() { hasTarget = false; }
    }

    public class NavMeshObstacle : Behaviour { }
}
