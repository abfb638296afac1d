// Stand-in for Prime31's in-app billing plugin: answers purchases on a later frame, unpaid unless a test says otherwise.
using System;
using UnityEngine;

namespace Prime31
{
	public class InAppBilling
	{
		public static event Action<string> purchaseSucceededEvent;
		/// <summary>Raised with the product id and the error.</summary>
		public static event Action<string, string> purchaseFailedEvent;

		public static int purchaseRequests;

		// Only a test's own call to SetPaysForTesting(true) may set this. Nothing else can make a
		// purchase succeed: every purchase is declined unless a test has done so.
		private static bool paysForTesting;
		// Answers asked for before a Reset are dropped.
		private static int generation;

		/// <summary>For tests only: true makes later purchases succeed.</summary>
		public static void SetPaysForTesting(bool _pays)
		{
			paysForTesting = _pays;
		}

		/// <summary>Answers on a later frame: declined with "Payment declined" unless a test made purchases pay.</summary>
		public static void purchaseProduct(string _productId)
		{
			purchaseRequests++;
			bool paid = paysForTesting;
			int askedIn = generation;
			Answer answer = new GameObject("InAppBilling (hidden answer)").AddComponent<Answer>();
			answer.pending = delegate
			{
				if (askedIn != generation)
					return;
				if (paid)
				{
					if (purchaseSucceededEvent != null)
						purchaseSucceededEvent(_productId);
				}
				else if (purchaseFailedEvent != null)
				{
					purchaseFailedEvent(_productId, "Payment declined");
				}
			};
		}

		/// <summary>Back to unpaid with the counters cleared; event subscribers are kept.</summary>
		public static void Reset()
		{
			paysForTesting = false;
			purchaseRequests = 0;
			generation++;
		}

		/// <summary>Runs its action on its first Update, which is on the next frame, then goes away.</summary>
		private sealed class Answer : MonoBehaviour
		{
			internal Action pending;

			private void Update()
			{
				Destroy(gameObject);
				pending();
			}
		}
	}
}
