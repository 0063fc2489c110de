// Stand-in for Unity IAP's UnityEngine.Purchasing namespace (GameManager only imports it): one tiny type so the
// `using` compiles.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		Unknown
	}
}
