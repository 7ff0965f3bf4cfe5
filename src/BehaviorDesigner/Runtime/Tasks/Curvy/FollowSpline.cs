/*
 * Moves a GameObject along a Curvy spline, one step per tick. OnStart resolves the spline, turns
 * the initial Position into a TF value, places the object there and optionally orients it. OnStart
 * must run before OnUpdate, because OnUpdate relies on the TF and direction fields it sets.
 * OnUpdate advances TF through DoMove and reports Running while TF keeps changing and Success once
 * it stops. In dynamic mode the position is also held as a segment plus a local F, so it follows
 * the segment when control points are added or removed.
 */
using System;
using FluffyUnderware.Curvy;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Curvy
{
    [TaskCategory("Curvy")]
    [TaskDescription("Moves a GameObject along a spline")]
    [TaskIcon("CurvyIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=65")]
    [RequiredComponent(typeof(CurvySplineBase))]
    public class FollowSpline : Action
    {
        [Tooltip("The GameObject to move")]
        public SharedGameObject targetGameObject;
        [Tooltip("The Spline or SplineGroup to address")]
        public SharedGameObject targetSpline;
        [Tooltip("Use a linear approximation (slightly faster) for position?")]
        public SharedBool FastInterpolation;
        [Tooltip("Set Orientation?")]
        public SharedBool setOrientation;
        [Tooltip("Use 2D Orientation (along z-axis only)?")]
        public SharedBool use2DOrientation;
        [Tooltip("Initial Position (either TF or World Units, depending on Mode")]
        [ObjectDrawers.FloatSlider(0f,1f)]
        public SharedFloat Position;
        [Tooltip("Position Mode")]
        public AlignToSpline.AlignMode mode;
        [Tooltip("Clamping method")]
        public CurvyClamping clamping;
        [Tooltip("Speed in TF or World Units (depending on Mode)")]
        public SharedFloat speed;
        [Tooltip("Movement Mode")]
        public AlignToSpline.AlignMode moveMode;
        [Tooltip("The initial direction (1=Forward, -1=Backwards)")]
        public SharedInt direction;
        [Tooltip("Enable if you plan to dynamically add/remove Components")]
        public SharedBool dynamic;

		[Tooltip("stores current TF")]
		 public SharedFloat storeTF;

		[Tooltip("stores current Direction")]
		public SharedInt storeDirection;


        /// <summary>
        /// Set only in OnStart; stays null if targetSpline is None, which makes every OnUpdate
        /// fail.
        /// </summary>
        private CurvySplineBase mSpline;
        /// <summary>
        /// Current spline parameter, shared by OnStart, OnUpdate, DoMove and DoOrientate; Move,
        /// MoveFast and MoveBy update it by ref.
        /// </summary>
        private float mCurrentTF;
        private int mCurrentDir;
        /// <summary>
        /// Used only when dynamic is true; together with mCurrentLocalF it fixes the position
        /// relative to one segment instead of the whole spline.
        /// </summary>
        private CurvySplineSegment mCurrentSegment;
        private float mCurrentLocalF;

		
		public override void OnStart()
        {		
        
         if(!targetSpline.IsNone)
         {
            mSpline = targetSpline.Value.GetComponent<CurvySplineBase>();
         }
            if (mSpline && mSpline.IsInitialized)
            {
                GameObject go = GetDefaultGameObject(targetGameObject.Value);
                if (go) {
                    // In Relative mode Position is taken directly as TF, so 0.5 means TF 0.5;
                    // otherwise it is a distance in world units and is converted.
                    mCurrentTF = (mode == AlignToSpline.AlignMode.Relative) ? Position.Value : mSpline.DistanceToTF(Position.Value);
                    // Any non-negative direction, including 0, counts as forward.
                    mCurrentDir = direction.Value >= 0 ? 1 : -1;
                    if (dynamic.Value)
                        mCurrentSegment = mSpline.TFToSegment(mCurrentTF,out mCurrentLocalF);

                    go.transform.position=mSpline.Interpolate(mCurrentTF);
                    if (setOrientation.Value)
                        DoOrientate(go);
                    }
                }		 
		}

		
		public override TaskStatus OnUpdate()
        {
        
         // Fails on every tick if OnStart found no initialized spline.
         if(!mSpline || !mSpline.IsInitialized)
            return TaskStatus.Failure;

            // Execute on go
            GameObject go = GetDefaultGameObject(targetGameObject.Value);
            if (go)
            {
                // Snapshot of TF before moving, used to detect whether this tick moved the object.
                var tf=mCurrentTF;
                if (dynamic.Value)
                {
                    // Recomputes TF from the stored segment because the segment's TF may have
                    // shifted since the last tick.
                    mCurrentTF=mSpline.SegmentToTF(mCurrentSegment, mCurrentLocalF);
                    DoMove(go);
                    // Saves the new position back as segment plus local F for the next tick.
                    mCurrentSegment=mSpline.TFToSegment(mCurrentTF, out mCurrentLocalF);
                }
                else
                    DoMove(go);
				
  				// Writes only when bound to a shared variable.
  				if (storeTF.IsShared)
                {
                storeTF.Value = mCurrentTF;
                }
  				if (storeDirection.IsShared)
                {
                storeDirection.Value = mCurrentDir;
                }
				// When TF does not change, for example with speed 0 or when clamping holds it at
				// an end, the task succeeds.
				return (tf!=mCurrentTF)?TaskStatus.Running:TaskStatus.Success;
            }
            return TaskStatus.Failure;			  
		}

        void DoMove(GameObject go)
        {
            // moveMode is separate from the start mode, so speed is TF per second in Relative and
            // world units per second in Absolute. Each call updates both mCurrentTF and
            // mCurrentDir by ref, so direction changes made by the clamping persist. Any other
            // moveMode value leaves the position unchanged.
            switch (moveMode)
            {
                case AlignToSpline.AlignMode.Relative:
                    if(FastInterpolation.Value)
                        go.transform.position = mSpline.MoveFast(ref mCurrentTF, ref mCurrentDir, speed.Value*Time.deltaTime, clamping);
                    else
                        go.transform.position = mSpline.Move(ref mCurrentTF, ref mCurrentDir, speed.Value*Time.deltaTime, clamping);
                    break;
                case AlignToSpline.AlignMode.Absolute:
                    go.transform.position = mSpline.MoveBy(ref mCurrentTF,ref mCurrentDir,speed.Value*Time.deltaTime,clamping);
                    break;
            }
            if (setOrientation.Value)
                DoOrientate(go);
            
        }

        /// <summary>
        /// In 2D mode the object looks along world z and uses the spline tangent as its up axis, so
        /// it rotates only around z.
        /// </summary>
        void DoOrientate(GameObject go)
        {
            if (use2DOrientation.Value)
                go.transform.rotation = Quaternion.LookRotation(Vector3.forward, mSpline.GetTangentFast(mCurrentTF));
            else
                go.transform.rotation = mSpline.GetOrientationFast(mCurrentTF);
        }
        /// <summary>
        /// Editor defaults: relative TF positioning and movement, looping at the ends, forward
        /// direction and zero speed.
        /// </summary>
        public override void OnReset()
        {
            targetGameObject = null;
            targetSpline = null;
            setOrientation = false;
            mode = AlignToSpline.AlignMode.Relative;
            clamping = CurvyClamping.Loop;
            direction = 1;
            speed = 0;
            moveMode = AlignToSpline.AlignMode.Relative;
            dynamic = false;
			storeDirection = null;
			storeTF = null;
        }

    }
}
