// Stand-in for the parts of the Curvy spline asset that src/FluffyUnderware/Curvy/CurvyComponent.cs
// names: CurvyUpdateMethod, the Label attribute and CurvyUtility's timing.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>When a Curvy component updates.</summary>
    public enum CurvyUpdateMethod { Update, LateUpdate, FixedUpdate }

    /// <summary>An inspector label for a field; only its tooltip is kept.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class LabelAttribute : System.Attribute
    {
        public string Tooltip;
    }
}

namespace FluffyUnderware.Curvy.Utils
{
    public static class CurvyUtility
    {
        /// <summary>The frame's delta time (there is no editor, so always the player's).</summary>
        public static float DeltaTime { get { return Time.deltaTime; } }

        /// <summary>Edit-mode timing: there is no editor here, so nothing to record.</summary>
        public static void SetEditorTiming() { }
    }
}
