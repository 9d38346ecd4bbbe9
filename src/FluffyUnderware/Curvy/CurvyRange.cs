using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// A Range in a curve
    /// </summary>
    [System.Serializable]
    public class CurvyRange
    {
        /// <summary>
        /// Modes
        /// </summary>
        public enum RangeMode
        {
            /// <summary>
            /// The range is defined in relative values (percent)
            /// </summary>
            Relative=0,
            /// <summary>
            /// The range is defined in absolute values (in world units)
            /// </summary>
            Absolute,
            /// <summary>
            /// The ranges lower and upper bounds are absolute values. The range is defined only in respect to Closed, not the number of control points
            /// </summary>
            NonLinear
        };

        /// <summary>
        /// Range mode
        /// </summary>
        public RangeMode Mode;
        /// <summary>
        /// Range begin
        /// </summary>
        public float From;
        /// <summary>
        /// Range end
        /// </summary>
        public float To;
        /// <summary>
        /// Maximum distance (only in Absolute mode)
        /// </summary>
        public float MaxDistance;


        /// <summary>
        /// Defines a relative range
        /// </summary>
        public CurvyRange()
        {
            Mode = RangeMode.Relative;
            From = 0f;
            To = 1f;
        }
        /// <summary>
        /// Defines a range with start, end and a mode
        /// </summary>
        /// <param name="mode">Mode</param>
        /// <param name="from">Range start</param>
        /// <param name="to">Range end</param>
        public CurvyRange(RangeMode mode, float from, float to)
        {
            Mode=mode;
            From=from;
            To=to;
        }
        /// <summary>
        /// Length of the range. Unit is mode dependend
        /// </summary>
        public float Length
        {
            get { return To - From; }
        }
        /// <summary>
        /// Defines a relative range
        /// </summary>
        /// <param name="from">range start</param>
        /// <param name="to">range end</param>
        public static CurvyRange Relative(float from, float to)
        {
            CurvyRange result = new CurvyRange(RangeMode.Relative, from, to);
            result.Validate();
            return result;
        }
        /// <summary>
        /// Defines an absolute range
        /// </summary>
        /// <param name="from">range start</param>
        /// <param name="to">range end</param>
        public static CurvyRange Absolute(float from, float to)
        {
            CurvyRange result = new CurvyRange(RangeMode.Absolute, from, to);
            // No curve length is known here, so To is not capped.
            result.Validate(float.MaxValue);
            return result;
        }
        /// <summary>
        /// Defines a nonlinear range
        /// </summary>
        /// <param name="from">range start</param>
        /// <param name="to">range end</param>
        public static CurvyRange NonLinear(float from, float to)
        {
            CurvyRange result = new CurvyRange(RangeMode.NonLinear, from, to);
            result.Validate();
            return result;
        }
        /// <summary>
        /// Validates values to be within absolute bounds
        /// </summary>
        /// <param name="maxDistance"></param>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }
        /// <summary>
        /// Validates values to be within absolute bounds
        /// </summary>
        public void Validate()
        {
            // From
            if (From < 0)
            {
                // From is never negative in any mode.
                From = 0;
            }
            // To
            if (Mode == RangeMode.Absolute)
            {
                // Absolute mode only caps To at MaxDistance; From may still exceed it, and then To
                // is raised to From below.
                if (To > MaxDistance)
                    To = MaxDistance;
            }
            else
            {
                // Relative and NonLinear modes clamp both ends to at most 1.
                if (From > 1)
                    From = 1;
                if (To > 1)
                    To = 1;
            }
            // check order
            if (To < From)
                To = From;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            CurvyRange cr = obj as CurvyRange;
            if ((object)cr == null)
                return false;
            // Calls the typed overload, which compares Mode and bounds approximately.
            return Equals(cr);
        }
        /// <summary>
        /// Compare to
        /// </summary>
        public bool Equals(CurvyRange with)
        {
            // MaxDistance is ignored; a null argument throws.
            return Mode == with.Mode && Mathf.Approximately(From, with.From) && Mathf.Approximately(To, with.To);
        }

        public override int GetHashCode()
        {
            // The hash uses exact floats while Equals is approximate, so nearly equal ranges can
            // hash differently.
            return new {Mode, From, To}.GetHashCode();
        }
        
    }
}
