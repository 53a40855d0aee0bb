using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapCpProductList: the CP products on sale and the banners.
	/// </summary>
	public class IapCpProductListResponse : ServerWebResponse
	{
		public CpShopProductData[] product_list;
		public BannerData[] banner_list;
	}
}
