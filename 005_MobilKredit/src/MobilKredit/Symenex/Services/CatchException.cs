/*
 * Turns an HTTP response with status 400 or 500 into a thrown Exception400 or Exception500, and
 * returns without throwing for any other status. For either status the body is read as text and
 * tried against several fault shapes in a fixed order, each through GetError. The first shape that
 * deserializes to a non-null object supplies the exception's content, and the raw body is the last
 * fallback. The two statuses try the shapes in different orders.
 */
using Symenex.Common.Services.Http;
using MobilKredit.Symenex.Models;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MobilKredit.Symenex.Services
{
	public class CatchException: ICatchException
	{
		/// <summary>
		/// Any deserialization error is swallowed and default(T) returned, which is null for these
		/// fault classes, so a body that does not parse as T lets the caller move on to the next
		/// shape.
		/// </summary>
		private T GetError<T>(string dataJson)
		{
			try
			{
				return JsonConvert.DeserializeObject<T>(dataJson);
			}
			catch
			{
				return default(T);
			}
		}

		public async Task CatchStatusCode(HttpResponseMessage response)
		{
			if (response.StatusCode == HttpStatusCode.BadRequest)
			{
				string dataError = await response.Content.ReadAsStringAsync();

				ErrorCodeFault errorFault = GetError<ErrorCodeFault>(dataError);
				if(errorFault != null)
				{
					// Only this branch passes the whole fault object instead of its Message.
					throw new Exception400(errorFault);
				}
				
				OrderingErrorCodeFault orderingErrorFault = GetError<OrderingErrorCodeFault>(dataError);
				if (orderingErrorFault != null)
				{
					throw new Exception400(orderingErrorFault.Message);
				}

				ConfigErrorCodeFault configErrorCodeFault = GetError<ConfigErrorCodeFault>(dataError);
				if (configErrorCodeFault != null)
				{
					throw new Exception400(configErrorCodeFault.Message);
				}

				SystemErrorFault systemErrorFault = GetError<SystemErrorFault>(dataError);
				if (systemErrorFault != null)
				{
					throw new Exception400(systemErrorFault.Message);
				}

				SimpleMessageFault simpleMessageFault = GetError<SimpleMessageFault>(dataError);
				if (simpleMessageFault != null)
				{
					throw new Exception400(simpleMessageFault.Message);
				}

				throw new Exception400(dataError);
			}

			if (response.StatusCode == HttpStatusCode.InternalServerError)
			{
				string dataError = await response.Content.ReadAsStringAsync();
				// An empty body gets a fixed message because there is nothing to parse.
				if (string.IsNullOrEmpty(dataError))
				{
					throw new Exception500("Unknown error");
				}

				// For 500, SystemErrorFault is tried first and is passed via ToString, not
				// Message.
				SystemErrorFault systemErrorFault = GetError<SystemErrorFault>(dataError);
				if (systemErrorFault != null)
				{
					throw new Exception500(systemErrorFault.ToString());
				}

				ErrorCodeFault errorFault = GetError<ErrorCodeFault>(dataError);
				if (errorFault != null)
				{
					throw new Exception500(errorFault.Message);
				}

				OrderingErrorCodeFault orderingErrorFault = GetError<OrderingErrorCodeFault>(dataError);
				if (orderingErrorFault != null)
				{
					throw new Exception500(orderingErrorFault.Message);
				}

				ConfigErrorCodeFault configErrorCodeFault = GetError<ConfigErrorCodeFault>(dataError);
				if (configErrorCodeFault != null)
				{
					throw new Exception500(configErrorCodeFault.Message);
				}

				SimpleMessageFault simpleMessageFault = GetError<SimpleMessageFault>(dataError);
				if (simpleMessageFault != null)
				{
					throw new Exception500(simpleMessageFault.Message);
				}

				throw new Exception500(dataError);
			}
		}
	}
}
