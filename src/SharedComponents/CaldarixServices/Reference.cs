/*
 * Calls the licence web service over SOAP. Each method sends its four arguments as a wrapped
 * document/literal request named after the method, and returns the single string the service sends
 * back. The constructor reads the endpoint from application settings, so the address can change
 * without rebuilding.
 */
namespace SharedComponents.CaldarixServices
{
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;

	/// <summary>
	/// SOAP client of the licence web service, in the form a web reference generates. The address
	/// comes from the SharedComponents_CaldarixServices_CaldarixServices setting.
	/// </summary>
	[WebServiceBinding(Name = "CaldarixServicesSoap", Namespace = "http://services.example/")]
	public class CaldarixServices : SoapHttpClientProtocol
	{
		public CaldarixServices()
		{
			this.Url = SharedComponents.Properties.Settings.Default.SharedComponents_CaldarixServices_CaldarixServices;
		}

		[SoapDocumentMethod("http://services.example/ActivateProduct", RequestNamespace = "http://services.example/", ResponseNamespace = "http://services.example/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string ActivateProduct(int productID, string userName, string userKey, string computerName)
		{
			object[] results = this.Invoke("ActivateProduct", new object[] { productID, userName, userKey, computerName });
			// Invoke returns the response's values in order; the result string is the first and
			// only one, and the cast throws if the reply holds another type.
			return (string)results[0];
		}

		[SoapDocumentMethod("http://services.example/InactivateProduct", RequestNamespace = "http://services.example/", ResponseNamespace = "http://services.example/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string InactivateProduct(int productID, string userName, string userKey, string computerName)
		{
			// Same request shape as ActivateProduct; only the action and the method name differ.
			object[] results = this.Invoke("InactivateProduct", new object[] { productID, userName, userKey, computerName });
			return (string)results[0];
		}
	}
}
