// Stand-in for the licence web service (CaldarixServices). It listens on this machine at the
// address the program's config file names, answers the ActivateProduct and InactivateProduct SOAP
// calls, and always refuses: every reply starts with the refusal marker the licence form tests
// for, so nothing is ever stored.
using System;
using System.Net;
using System.Threading;
using System.Xml;
using EZStoredProc;

namespace LicenseServer
{
	public class Program
	{
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string ServiceNamespace = "http://services.example/";

		static void Main()
		{
			Start();
			Console.WriteLine("Licence-server stand-in (always refuses) listening at " + new SharedComponents.CaldarixServices.CaldarixServices().Url);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Listens at the licence web service's address from the config file.
		/// </summary>
		public static HttpListener Start()
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(new Uri(new SharedComponents.CaldarixServices.CaldarixServices().Url).GetLeftPart(UriPartial.Authority) + "/");
			listener.Start();
			listener.BeginGetContext(answer, listener);
			return listener;
		}

		private static void answer(IAsyncResult result)
		{
			HttpListener listener = (HttpListener)result.AsyncState;
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
			}
			catch (Exception)
			{
				return; // the listener was stopped
			}
			listener.BeginGetContext(answer, listener);

			XmlDocument request = new XmlDocument();
			request.Load(context.Request.InputStream);
			string method = request.GetElementsByTagName("Body", SoapNamespace)[0].FirstChild.LocalName;
			string refusal = CommonFunction.GetDecryptedString("XBrC667zK39lxlpaDRHslQ==", CommonFunction.MagicKey) +
				"This licence server stand-in refuses every " + method + " request.";

			context.Response.ContentType = "text/xml; charset=utf-8";
			using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream))
			{
				writer.WriteStartElement("soap", "Envelope", SoapNamespace);
				writer.WriteStartElement("soap", "Body", SoapNamespace);
				writer.WriteStartElement(method + "Response", ServiceNamespace);
				writer.WriteElementString(method + "Result", ServiceNamespace, refusal);
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			context.Response.Close();
		}
	}
}
