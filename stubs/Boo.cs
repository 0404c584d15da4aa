// Replacement for the Boo runtime (Boo.Lang.Runtime), which the registry does not serve: the one member the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's string addition: the two joined.</summary>
		public static string op_Addition(string left, string right) { return left + right; }
	}
}
