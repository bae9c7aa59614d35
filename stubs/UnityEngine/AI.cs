// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        private void Update()
        {
            if (!hasPath || isStopped)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = target - position;
            float distance = toTarget.magnitude;
            // The agent moves in a straight line at full speed, ignoring obstacles, acceleration
            // and turning rate; Unity's agent follows a path computed on the navigation mesh.
            float step = Mathf.Min(speed * Time.deltaTime, distance - stoppingDistance);
            if (step >= distance - stoppingDistance)
            {
                // Arrived: the path ends here.
                ResetPath();
            }
            if (step <= 0f)
            {
                return;
            }
            Vector3 direction = toTarget / distance;
            transform.position = position + direction * step;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
