/*
 * Adds a fixed bearer token as an Authorization header to every request sent through this handler.
 * The constructor rejects a null or empty token, throwing ArgumentNullException in both cases.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Zalvenia.ElreRio.Core.Definition
{
	public class AuthenticatedHttpImageClientHandler : HttpClientHandler
	{
		private string _token;

		public AuthenticatedHttpImageClientHandler(string token)
		{
			if (string.IsNullOrEmpty(token))
			{
				throw new ArgumentNullException(nameof(token));
			}

			_token = token;
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			if (!string.IsNullOrEmpty(_token))
			{
				request.Headers.Add("Authorization", $"Bearer {_token}");
			}

			return await base.SendAsync(request, cancellationToken);
		}
	}
}
