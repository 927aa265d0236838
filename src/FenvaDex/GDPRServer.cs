/*
 * Reports a user's consent decision for a privacy-policy or GDPR version to the server. Both
 * public update methods go through one private sender, which builds a single consent record, wraps
 * it in options and passes it to GDPR.Update with success and error callbacks.
 */
using System.Collections;
using UnityEngine;
using Core.Utils;

using Evrario;
using Core.Debugging;
using EvrarioObjects;
using EvrarioRequests;

namespace FenvaDex
{
	public class GDPRServer : BaseServer
	{
		public GDPRServer(RequestBaseBehaviour myDelegateCreate = null) : base(myDelegateCreate) {
			
		}
		
		private void SendUpdatedGDPRAgreed(string version, bool agreed, long time) {
			Debugger.Log("gdpr (" + version + ") agreed: " + agreed + ", at time: " + time, Debugger.Severity.MESSAGE, 21);
			GDPRConsentRecord.Element element = new GDPRConsentRecord.Element();
			element.consentID = version;
			// A true agreed flag maps to "consented" and false to "refused".
			element.status = agreed ? "consented" : "refused";
			element.deviceTime = time;
			// The update always carries exactly one record.
			GDPRConsentRecord.Element [] gdprConsentArray = new GDPRConsentRecord.Element[]{element};
			GDPR.GDPROptions options = new GDPR.GDPROptions(gdprConsentArray);
			GDPR.Update(options, GDPRError, GDPRSuccess, null);
		}
		
		
		/// <summary>
		/// The version string becomes the record's consentID.
		/// </summary>
		public void UpdatePrivacyPolicyAgreed(string version, bool agreed, long time ) {
			SendUpdatedGDPRAgreed(version, agreed, time);
		}
		
		
		public void UpdateGDPRAgreed(string version, bool agreed, long time) {
			SendUpdatedGDPRAgreed(version, agreed, time);
		}
		
		private void GDPRSuccess(ResponseObjectHandler response) {
			Debugger.Log("GDPRSuccess", Debugger.Severity.MESSAGE, 21);
		}
		
		private void GDPRError(Hashtable error) {
		}
		
	}
}
