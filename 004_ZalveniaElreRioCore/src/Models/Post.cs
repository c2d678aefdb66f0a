/*
 * Post kinds valued 0 to 4 and publication kinds valued 0 to 2, in declaration order.
 */
namespace Zalvenia.ElreRio.Core.Models
{
	public enum PostType
	{
		QuoteRequest,
		Quote,
		Policy,
		Claim,
		Renewal
	}

    public enum PublicationType
    {
        NonePost,
        News,
        Postcard
    }
}
