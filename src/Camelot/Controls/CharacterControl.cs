using UnityEngine;
using UnityEngine.AI;

namespace Camelot.Controls
{
    /// <summary>
    /// Moves a character on the nav mesh; while it stands still, its obstacle keeps others away.
    /// </summary>
    public class CharacterControl : MonoBehaviour
    {
        [SerializeField]
        private NavMeshAgent agent;
        [SerializeField]
        private NavMeshObstacle obstacle;

        /// <summary>
        /// True until the character reaches where it walks to.
        /// </summary>
        public bool IsWalking => agent.enabled && agent.hasPath && agent.remainingDistance > agent.stoppingDistance;

        public void Walk(Vector3 destination)
        {
            DisableNavMeshObstacle();
            agent.isStopped = false;
            agent.SetDestination(destination);
        }

        public void StopWalking()
        {
            agent.ResetPath();
        }

        public void EnableNavMeshObstacle()
        {
            agent.enabled = false;
            obstacle.enabled = true;
        }

        public void DisableNavMeshObstacle()
        {
            obstacle.enabled = false;
            agent.enabled = true;
        }
    }
}
