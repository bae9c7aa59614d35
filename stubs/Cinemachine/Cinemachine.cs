// Stand-in for the Cinemachine camera package (not the real one): only what the game's scripts call.
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    /// <summary>
    /// Every switch after the first blends for BlendTime seconds and fires no cut event; the real
    /// brain takes the blend from its blend settings and fires CameraCutEvent whenever it cuts.
    /// </summary>
    public interface ICinemachineCamera
    {
        string Name { get; }
    }

    public class CinemachineVirtualCamera : MonoBehaviour, ICinemachineCamera
    {
        public int Priority { get; set; }
        public Transform Follow { get; set; }
        public Transform LookAt { get; set; }
        public string Name => name;
    }

    public class CinemachineBlend
    {
        public CinemachineBlend(float duration)
        {
            Duration = duration;
        }

        public float Duration { get; set; }
        public float TimeInBlend { get; set; }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public float BlendTime = 1f;
        public UnityEvent<CinemachineBrain> CameraCutEvent = new UnityEvent<CinemachineBrain>();
        public UnityEvent<ICinemachineCamera, ICinemachineCamera> CameraActivatedEvent = new UnityEvent<ICinemachineCamera, ICinemachineCamera>();

        public ICinemachineCamera ActiveVirtualCamera { get; private set; }
        public CinemachineBlend ActiveBlend { get; set; }

        private void LateUpdate()
        {
            if (ActiveBlend != null)
            {
                ActiveBlend.TimeInBlend += Time.deltaTime;
                if (ActiveBlend.TimeInBlend >= ActiveBlend.Duration)
                {
                    ActiveBlend = null;
                }
            }
            CinemachineVirtualCamera live = null;
            foreach (CinemachineVirtualCamera cam in FindObjectsOfType<CinemachineVirtualCamera>())
            {
                if (cam.enabled && (live == null || cam.Priority > live.Priority))
                {
                    live = cam;
                }
            }
            ICinemachineCamera previous = ActiveVirtualCamera;
            if (live == null || ReferenceEquals(live, previous))
            {
                return;
            }
            ActiveVirtualCamera = live;
            if (previous == null)
            {
                CameraActivatedEvent.Invoke(live, null);
                CameraCutEvent.Invoke(this);
            }
            else
            {
                ActiveBlend = new CinemachineBlend(BlendTime);
                CameraActivatedEvent.Invoke(live, previous);
            }
        }
    }
}
