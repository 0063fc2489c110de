// Stand-in for the NGUIExtension namespace (NGUIActPackage only imports it): one empty type so the `using` compiles.
namespace NGUIExtension
{
	public static class NGUIExtensions
	{
	}
}
