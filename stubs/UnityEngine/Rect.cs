// Stand-in for UnityEngine.Rect (engine math type): real math, written from the game's calls.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        private float m_X;
        private float m_Y;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_X = x;
            m_Y = y;
            m_Width = width;
            m_Height = height;
        }

        public Rect(Vector2 position, Vector2 size)
        {
            m_X = position.x;
            m_Y = position.y;
            m_Width = size.x;
            m_Height = size.y;
        }

        public Rect(Rect source)
        {
            m_X = source.m_X;
            m_Y = source.m_Y;
            m_Width = source.m_Width;
            m_Height = source.m_Height;
        }

        public float x { get { return m_X; } set { m_X = value; } }
        public float y { get { return m_Y; } set { m_Y = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        public float xMin
        {
            get { return m_X; }
            set
            {
                float oldMax = xMax;
                m_X = value;
                m_Width = oldMax - m_X;
            }
        }

        public float yMin
        {
            get { return m_Y; }
            set
            {
                float oldMax = yMax;
                m_Y = value;
                m_Height = oldMax - m_Y;
            }
        }

        public float xMax
        {
            get { return m_X + m_Width; }
            set { m_Width = value - m_X; }
        }

        public float yMax
        {
            get { return m_Y + m_Height; }
            set { m_Height = value - m_Y; }
        }

        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set
            {
                m_Width = value.x;
                m_Height = value.y;
            }
        }

        public Vector2 center
        {
            get { return new Vector2(m_X + m_Width * 0.5f, m_Y + m_Height * 0.5f); }
            set
            {
                m_X = value.x - m_Width * 0.5f;
                m_Y = value.y - m_Height * 0.5f;
            }
        }

        public Vector2 min
        {
            get { return new Vector2(xMin, yMin); }
            set
            {
                xMin = value.x;
                yMin = value.y;
            }
        }

        public Vector2 max
        {
            get { return new Vector2(xMax, yMax); }
            set
            {
                xMax = value.x;
                yMax = value.y;
            }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public static bool operator ==(Rect lhs, Rect rhs)
        {
            return lhs.m_X == rhs.m_X && lhs.m_Y == rhs.m_Y && lhs.m_Width == rhs.m_Width && lhs.m_Height == rhs.m_Height;
        }

        public static bool operator !=(Rect lhs, Rect rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Rect && Equals((Rect)other);
        }

        public bool Equals(Rect other)
        {
            return m_X.Equals(other.m_X) && m_Y.Equals(other.m_Y) && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height);
        }

        /// <summary>
        /// Hashes differ from the engine's Rect, which XORs the four fields' hashes with shifts
        /// instead of folding them in with 31; equal rects still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int h = 17;
                h = h * 31 + m_X.GetHashCode();
                h = h * 31 + m_Y.GetHashCode();
                h = h * 31 + m_Width.GetHashCode();
                h = h * 31 + m_Height.GetHashCode();
                return h;
            }
        }

        public override string ToString()
        {
            return ToString("F2");
        }

        public string ToString(string format)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + m_X.ToString(format, c) + ", y:" + m_Y.ToString(format, c) + ", width:" + m_Width.ToString(format, c) + ", height:" + m_Height.ToString(format, c) + ")";
        }
    }
}
