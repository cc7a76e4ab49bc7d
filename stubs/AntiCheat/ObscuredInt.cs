// Stand-in for CodeStage AntiCheat (ObscuredInt, ObscuredString): values that behave as the int or string they hold.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private int _value;

		public static implicit operator ObscuredInt(int value) { ObscuredInt o; o._value = value; return o; }
		public static implicit operator int(ObscuredInt o) { return o._value; }
	}

	public struct ObscuredString
	{
		private string _value;

		public static implicit operator ObscuredString(string value) { ObscuredString o; o._value = value; return o; }
		public static implicit operator string(ObscuredString o) { return o._value; }
	}
}
