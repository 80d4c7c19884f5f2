// Stand-in for the Boo runtime (Boo.Lang), which no registry here serves:
// only what the scripts compiled from Boo call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
