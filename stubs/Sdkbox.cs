// Stand-in for Sdkbox in-app purchases, a billing service: nothing is bought here. Only a test's own
// call hands a Product to a script's onSuccess.
namespace Sdkbox
{
	public class Product
	{
		public string name;
		public string id;
	}
}
