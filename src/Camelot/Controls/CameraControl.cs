using System.Collections.Generic;
using Camelot.Actions;
using Camelot.Entities;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;

namespace Camelot.Controls
{
    /// <summary>
    /// Points the cameras: one virtual camera per mode; the current mode's camera gets the highest
    /// priority and follows and looks at the target.
    /// </summary>
    public class CameraControl : MonoBehaviour
    {
        public enum CameraMode { Track, Follow, Focus }

        [SerializeField]
        private CinemachineBrain brain;

        /// <summary>
        /// The camera of each mode, in the order of CameraMode.
        /// </summary>
        [SerializeField]
        private List<CinemachineVirtualCamera> cameras;

        private Entity target;
        private CameraMode mode;

        /// <summary>
        /// The camera action that started last and has not yet finished.
        /// </summary>
        public static Action mostRecentTransition;

        /// <summary>
        /// Raised when a change of mode or target needs no camera transition.
        /// </summary>
        public static event System.Action Subscribe;

        private static CameraControl Instance => FindObjectOfType<CameraControl>();

        public static Entity Target
        {
            get { return Instance.target; }
            set { Instance.target = value; Instance.Point(); }
        }

        public static CameraMode Mode
        {
            get { return Instance.mode; }
            set { Instance.mode = value; Instance.Point(); }
        }

        public static CinemachineBlend ActiveBlend => Instance.brain.ActiveBlend;

        public static UnityEvent<CinemachineBrain> OnCut()
        {
            return Instance.brain.CameraCutEvent;
        }

        public static UnityEvent<ICinemachineCamera, ICinemachineCamera> OnBlend()
        {
            return Instance.brain.CameraActivatedEvent;
        }

        /// <summary>
        /// Ends the running blend at once.
        /// </summary>
        public static void StopTransition()
        {
            Instance.brain.ActiveBlend = null;
        }

        void Start()
        {
            Point();
        }

        private void Point()
        {
            for (int i = 0; i < cameras.Count; i++)
            {
                cameras[i].Priority = i == (int)mode ? 1 : 0;
                cameras[i].Follow = target ? target.transform : null;
                cameras[i].LookAt = target ? target.transform : null;
            }
            if (ReferenceEquals(brain.ActiveVirtualCamera, cameras[(int)mode]))
            {
                Subscribe?.Invoke();
            }
        }
    }
}
