// Stand-in for the Boo runtime (Boo.Lang.Runtime), which NuGet does not serve: only the operator
// that the scripts call. It joins its two operands as text.
namespace Boo.Lang.Runtime {

	public static class RuntimeServices {
		public static string op_Addition (string lhs, object rhs) { return lhs + rhs; }
	}
}
