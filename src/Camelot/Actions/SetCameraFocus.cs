using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

using Camelot.Controls;
using Camelot.Entities;
using Camelot.Extensions;

namespace Camelot.Actions
{
    /// <summary>
    /// Sets the camera focus on a target.
    /// </summary>
    public class SetCameraFocus : Action
    {
        /// <summary>
        /// Name of the target.
        /// </summary>
        string name;

        /// <summary>
        /// The target.
        /// </summary>
        GameObject target;

        private bool canSucceed;

        private System.Action subscriber;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "SetCameraFocus"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 1; } }

        protected override List<Type> ArgumentTypes
        {
            get
            {
                var list = new List<Type>();
                list.Add(typeof(Entity));
                return list;
            }
        }


        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        [Arguments(typeof(Entity))]
        public SetCameraFocus(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            target = Place.Find(name);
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
            CameraControl.Target = target.Entity();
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
                if(CameraControl.Mode == CameraControl.CameraMode.Track || // When tracking, the action should succeed instantly
                    CameraControl.mostRecentTransition != this || // If the recorder camera mode is not this one, it means a new camera mode has been set after this one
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
