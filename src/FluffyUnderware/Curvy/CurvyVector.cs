using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Relative Vector (0-1)
    /// </summary>
    [System.Serializable]
    public class CurvyVectorRelative
    {
        /// <summary>
        /// Position is kept in 0..1 for the relative vector.
        /// </summary>
        [SerializeField]
        internal float m_Position;
        [SerializeField]
        internal int m_Direction = 1;

        /// <summary>
        /// Defines a relative vector without value
        /// </summary>
        public CurvyVectorRelative()
        {

        }
        /// <summary>
        /// Defines a copy of a relative vector
        /// </summary>
        /// <param name="org"></param>
        public CurvyVectorRelative(CurvyVectorRelative org)
        {
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }
        /// <summary>
        /// Vector with position and direction
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="direction">Direction</param>
        public CurvyVectorRelative(float position, int direction)
        {
            // Direction is set first, then Position through its setter, so the value is clamped.
            Direction = direction;
            Position = position;
        }
        /// <summary>
        /// Position
        /// </summary>
        public float Position
        {
            get { return m_Position; }
            set
            {
                // Validate runs only on change, so an equal value is never re-clamped.
                if ( m_Position != value)
                {
                    m_Position = value;
                    Validate( );
                }
            }
        }
        /// <summary>
        /// Direction (1, -1)
        /// </summary>
        public int Direction
        {
            get { return m_Direction; }
            set
            {
                if (value != m_Direction)
                {
                    // Any positive value becomes 1, and zero or negative becomes -1.
                    if (value > 0)
                        m_Direction = 1;
                    else
                        m_Direction = -1;
                }
            }
        }

        /// <summary>
        /// Clamps position to valid range
        /// </summary>
        public virtual void Validate()
        {
            m_Position = Mathf.Clamp01(m_Position);
        }
    }

    /// <summary>
    /// Vector within a CurvySpline context
    /// </summary>
    [System.Serializable]
    public class CurvyVector:CurvyVectorRelative {
        /// <summary>
        /// Max distance
        /// </summary>
        public float MaxDistance;

        /// <summary>
        /// Defines a vector in CurvySpline context without values
        /// </summary>
        public CurvyVector():base() {
            // -1 marks the vector as relative; Validate then clamps to 0..1.
            MaxDistance = -1;
        }
        /// <summary>
        /// Defines a copy of another vector
        /// </summary>
        /// <param name="org"></param>
        public CurvyVector(CurvyVector org)
        {
            this.MaxDistance = org.MaxDistance;
            this.m_Position = org.m_Position;
            this.m_Direction = org.m_Direction;
        }
        /// <summary>
        /// Defines a vector with position and direction
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="direction">Direction</param>
        public CurvyVector(float position, int direction):this(position,direction,-1) {
        }
        /// <summary>
        /// Defines a vector with position, direction and max distance
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="direction">Direction</param>
        /// <param name="maxDistance">Maximum distance on the spline</param>
        public CurvyVector(float position, int direction, float maxDistance){
            // MaxDistance must be set before Position so the setter clamps against the right
            // range.
            MaxDistance = maxDistance;
            Direction= direction;
            Position = position;
        }
        /// <summary>
        /// Defines an absolute vector
        /// </summary>
        /// <param name="maxDistance"></param>
        public void Absolute(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }
        /// <summary>
        /// Defines a relative vector
        /// </summary>
        public void Relative()
        {
            MaxDistance = -1;
            Validate();
        }
        /// <summary>
        /// Validates settings
        /// </summary>
        /// <param name="maxDistance"></param>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }
        /// <summary>
        /// Clamps values to valid range
        /// </summary>
        public override void Validate()
        {
            // Exact comparison with -1 is the relative marker; any other value clamps to
            // 0..MaxDistance.
            if (MaxDistance == -1)
                base.Validate();
            else
                m_Position = Mathf.Clamp(m_Position, 0, MaxDistance);
        }
    }
}
