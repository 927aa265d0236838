// Stand-in for the Evrario backend client, the game's server SDK: the backend is not rebuilt and
// there is no network. GDPR.Update keeps each record it is sent, as the server would store it.
using System.Collections;
using System.Collections.Generic;
using Evrario;
using EvrarioObjects;

namespace Evrario
{
	public class RequestBaseBehaviour
	{
	}

	public class ResponseObjectHandler
	{
	}

	public class BaseServer
	{
		public BaseServer(RequestBaseBehaviour myDelegateCreate)
		{
		}
	}
}

namespace EvrarioObjects
{
	public class GDPRConsentRecord
	{
		public class Element
		{
			public string consentID;
			public string status;
			public long deviceTime;
		}
	}
}

namespace EvrarioRequests
{
	public static class GDPR
	{
		// Stand-in only: the records the backend has stored.
		public static List<GDPRConsentRecord.Element> stored = new List<GDPRConsentRecord.Element>();

		public class GDPROptions
		{
			public GDPRConsentRecord.Element[] elements;

			public GDPROptions(GDPRConsentRecord.Element[] elements)
			{
				this.elements = elements;
			}
		}

		public static void Update(GDPROptions options, System.Action<Hashtable> onError, System.Action<ResponseObjectHandler> onSuccess, object userData)
		{
			foreach (GDPRConsentRecord.Element element in options.elements)
			{
				stored.Add(element);
				System.Console.WriteLine("backend stores consent " + element.consentID + ": " + element.status + " at " + element.deviceTime);
			}
			onSuccess(new ResponseObjectHandler());
		}
	}
}
