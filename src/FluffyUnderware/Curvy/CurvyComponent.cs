using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Provides a common base for CurvySpline/CurvySplineSegment based components
    /// </summary>
    [ExecuteInEditMode]
    public class CurvyComponent : MonoBehaviour
    {
        /// <summary>
        /// Delegate declaration
        /// </summary>
        /// <param name="sender"></param>
        public delegate void CurvyComponentEvent(CurvyComponent sender);

        /// <summary>
        /// Determines when to update
        /// </summary>
        [Label(Tooltip="Determines when to update")]
        public CurvyUpdateMethod UpdateIn;

        Transform mTransform;

        /// <summary>
        /// A cached Transform
        /// </summary>
        public Transform Transform
        {
            // Caches the transform lookup; the Unity null check refetches it once the cached one
            // is destroyed.
            get
            {
                if (!mTransform)
                    mTransform = transform;
                return mTransform;
            }
        }
        
        /// <summary>
        /// A cross Unity Version delta time
        /// </summary>
        public float DeltaTime
        {
            get { return Utils.CurvyUtility.DeltaTime; }
        }
        
        /// <summary>
        /// Call on updates in edit mode
        /// </summary>
        /// <remarks>Make sure to always call this base function!</remarks>
        public virtual void EditorUpdate()
        {
            // Overrides must call this base so the editor timing behind DeltaTime is refreshed.
            Utils.CurvyUtility.SetEditorTiming();
        }

        /// <summary>
        /// Initializes the component
        /// </summary>
        /// <returns>True if successful</returns>
        public virtual bool Initialize()
        {
            // The base fails by default; derived components return true once set up.
            return false;
        }
    }
}
