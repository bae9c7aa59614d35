using Camelot.Controls;
using System;
using Cinemachine;

namespace Camelot.Actions
{
    /// <summary>
    /// Sets the camera mode.
    /// </summary>
    [Serializable]
    public class SetCameraMode : Action
    {
        /// <summary>
        /// The target.
        /// </summary>
        string target;

        private bool canSucceed;

        private System.Action subscriber;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "SetCameraMode"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        public SetCameraMode(params string[] arguments) : base(arguments)
        {
            target = arguments[0].ToLower();
            if (!target.Equals("track") && !target.Equals("follow") && !target.Equals("focus"))
            {
                throw new ActionArgumentException(this, ErrorMessages.cameraModeNotExisting);
            }
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void OnStart()
        {
            CameraControl.mostRecentTransition = this;
            CameraControl.Subscribe += subscriber = delegate
            {
                if(Status == Status.Running) { Succeed(); }
            };
            CameraControl.OnCut().AddListener(Cut);
            CameraControl.OnBlend().AddListener(Blend);
            if (target.Equals("track")) { CameraControl.Mode = CameraControl.CameraMode.Track; }
            else if (target.Equals("follow")) { CameraControl.Mode = CameraControl.CameraMode.Follow; }
            else if (target.Equals("focus")) { CameraControl.Mode = CameraControl.CameraMode.Focus; }
        }

        private void Blend(ICinemachineCamera arg0, ICinemachineCamera arg1)
        {
            canSucceed = true;
        }

        private void Cut(CinemachineBrain arg0)
        {
            canSucceed = true;
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                if(CameraControl.mostRecentTransition != this || // If the recorder camera mode is not this one, it means a new camera mode has been set after this one
                    (canSucceed && CameraControl.ActiveBlend == null)) // Once the camera it not blending, it means the transition has ended
                {
                    Succeed();
                }
            }
        }

        protected override void OnSucceed()
        {
            CameraControl.OnCut().RemoveListener(Cut);
            CameraControl.OnBlend().RemoveListener(Blend);
            CameraControl.Subscribe -= subscriber;
            if(CameraControl.mostRecentTransition == this) { CameraControl.mostRecentTransition = null; }
        }

        protected override void OnStop()
        {
            CameraControl.OnCut().RemoveListener(Cut);
            CameraControl.OnBlend().RemoveListener(Blend);
            CameraControl.Subscribe -= subscriber;
            CameraControl.StopTransition();
        }
    }
}
