// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that UnityScript-converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string lhs, string rhs) { return lhs + rhs; }

		public static string op_Addition (string lhs, object rhs) { return lhs + rhs; }

		public static string op_Addition (object lhs, string rhs) { return lhs + rhs; }

		public static object Coerce (object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		public static float UnboxSingle (object value) { return Convert.ToSingle(value); }
	}
}
