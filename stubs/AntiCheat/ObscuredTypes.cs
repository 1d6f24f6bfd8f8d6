// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes):
// ObscuredInt, ObscuredLong and ObscuredFloat hold a plain value and convert to and from it.
using System.Globalization;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>An int that converts to and from int.</summary>
    public struct ObscuredInt
    {
        /// <summary>
        /// Holds the plain value, while the real ObscuredInt keeps it encrypted in memory so a
        /// memory scanner cannot find it.
        /// </summary>
        private int m_value;

        public ObscuredInt(int value) { m_value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.m_value; }
        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.m_value + 1); }
        public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.m_value - 1); }

        public override bool Equals(object obj) { return obj is ObscuredInt o && o.m_value == m_value; }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }

    /// <summary>A long that converts to and from long.</summary>
    public struct ObscuredLong
    {
        /// <summary>
        /// Plain value, unlike the real type, which keeps it encrypted.
        /// </summary>
        private long m_value;

        public ObscuredLong(long value) { m_value = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.m_value; }
        public static ObscuredLong operator ++(ObscuredLong a) { return new ObscuredLong(a.m_value + 1); }
        public static ObscuredLong operator --(ObscuredLong a) { return new ObscuredLong(a.m_value - 1); }

        public override bool Equals(object obj) { return obj is ObscuredLong o && o.m_value == m_value; }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }

    /// <summary>A float that converts to and from float.</summary>
    public struct ObscuredFloat
    {
        /// <summary>
        /// Plain value, unlike the real type, which keeps it encrypted.
        /// </summary>
        private float m_value;

        public ObscuredFloat(float value) { m_value = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.m_value; }

        public override bool Equals(object obj) { return obj is ObscuredFloat o && o.m_value.Equals(m_value); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
    }
}
