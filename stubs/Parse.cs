// Stand-in for the Parse SDK, which is not served here: the scripts name its namespace and use
// nothing from it. A namespace exists for the compiler only when it holds a type.
namespace Parse
{
	internal static class ParseStandIn
	{
	}
}
