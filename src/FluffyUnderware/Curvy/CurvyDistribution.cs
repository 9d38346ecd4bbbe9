using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Defines a way of sequential sampling
    /// </summary>
    [System.Serializable]
    public class CurvyDistribution
    {
        /// <summary>
        /// Distribution modes
        /// </summary>
        public enum DistributionMode
        {
            NonLinear, 
            Distance,
            Adaptive
        };

        public DistributionMode Mode;
        /// <summary>
        /// Distance/Subdivision interval
        /// </summary>
        public float Step;
        /// <summary>
        /// Minimum distance between vectors (used in Adaptive only)
        /// </summary>
        public float MinDistance;
        /// <summary>
        /// Maximum angle between vectors (used in Adaptive only)
        /// </summary>
        public float Angle;

        /// <summary>
        /// Defines a CurvyDitribution 
        /// </summary>
        public CurvyDistribution()
        {
            // Default: distance sampling every 1 unit, with Adaptive limits of 0.2 minimum
            // distance and 5 degrees.
            Mode = DistributionMode.Distance;
            Step = 1f;
            MinDistance = 0.2f;
            Angle = 5f;
        }
        /// <summary>
        /// Defines a CurvyDitribution with mode, step, angle and minimum a distance
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="step"></param>
        /// <param name="angle"></param>
        /// <param name="minDistance"></param>
        public CurvyDistribution(DistributionMode mode, float step, float angle, float minDistance)
        {
            Mode = mode;
            Step = step;
            MinDistance = minDistance;
            Angle = angle;
        }
        /// <summary>
        /// NonLinear distribution with a step
        /// </summary>
        /// <param name="step">distance/subdivision</param>
        public static CurvyDistribution NonLinear(float step)
        {
            // The angle argument is 0 here and Validate would raise it to 0.001; step is the only
            // setting this mode uses.
            return new CurvyDistribution(DistributionMode.NonLinear, step, 0f, 5f);
        }
        /// <summary>
        /// Distance distribution with a step
        /// </summary>
        /// <param name="step">distance/subdivision</param>
        public static CurvyDistribution Distance(float step)
        {
            return new CurvyDistribution(DistributionMode.Distance, step, 0, 5);
        }
        /// <summary>
        /// Adaptive distribution
        /// </summary>
        /// <param name="angle">maximum angle</param>
        /// <param name="minDistance">minimum distance/subdivision</param>
        public static CurvyDistribution Adaptive(float angle, float minDistance)
        {
            // Step is -1 because Adaptive does not use it; Validate would raise it to 0.0001.
            return new CurvyDistribution(DistributionMode.Adaptive, -1, angle, minDistance);
        }
        /// <summary>
        /// Clamps distribution settings to valid range
        /// </summary>
        public void Validate()
        {
            // A zero angle is replaced by a tiny positive value, so the angle limit is never zero.
            if (Mathf.Approximately(0, Angle))
                Angle = 0.001f;
            if (MinDistance < 0.001f)
                MinDistance = 0.001f;
            if (Step < 0.0001f)
                Step = 0.0001f;
        }

        /// <summary>
        /// Compare to
        /// </summary>
        public bool Equals( CurvyDistribution with)
        {
            // Floats compare approximately; a null argument throws.
            return Mode == with.Mode && Mathf.Approximately(Step, with.Step) && Mathf.Approximately(MinDistance, with.MinDistance) && Mathf.Approximately(Angle, with.Angle);
        }

        public override int GetHashCode()
        {
            // Exact float hashing is looser than Equals, so nearly equal instances can hash
            // differently.
            return new {Mode, Step, MinDistance, Angle}.GetHashCode();
        }
    }
}
