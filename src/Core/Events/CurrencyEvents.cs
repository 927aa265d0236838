/*
 * Broadcasts a new currency amount to every static subscriber; when none are subscribed, sending
 * does nothing.
 */
namespace Core.Events
{
	public class CurrencyEvents
	{
		public static event System.Action<int> CurrencyUpdated;

		public static void SendEventCurrencyUpdate(int newValue)
		{
			if (CurrencyEvents.CurrencyUpdated != null)
			{
				CurrencyEvents.CurrencyUpdated(newValue);
			}
		}
	}
}
