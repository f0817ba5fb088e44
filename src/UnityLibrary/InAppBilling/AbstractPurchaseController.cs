/*
 * Exposes one shared purchase controller, created on first access as a GooglePurchaseController.
 * PurchasePackage stores the package and callbacks on that instance, then hands the package to the
 * subclass's PurchasePackageInternal, which can report back through onSuccess or onFailure.
 */
using UnityEngine;
using System;
using UnityLibrary.InAppBilling;

namespace UnityLibrary.InAppBilling
{
	public abstract class AbstractPurchaseController
	{
		private static AbstractPurchaseController instance;

		
		protected static bool initilized = false;

		protected static bool IsInitialized {
			get { 
				return initilized;
			}
		}

		protected PurchasePackage currentPackage;

		protected Action<PurchaseResult> onSuccess;
		protected Action<string> onFailure;




		public static AbstractPurchaseController Instance {

			get {
				if (instance == null) {
					// Created only on the first get; every later access returns this same object.
					instance = new GooglePurchaseController ();
				} 

				return instance;
			}


		}

		public abstract void Init (Action onSuccess, Action<string> onFailed);

		public void PurchasePackage (PurchasePackage package, Action<PurchaseResult> onSuccess, Action<string> onFailure)
		{
			// Each call replaces the package and callbacks from any earlier call, so only the
			// latest purchase's callbacks remain.
			currentPackage = package;
			this.onSuccess = onSuccess;
			this.onFailure = onFailure;

			PurchasePackageInternal(package);
		}


		protected abstract bool PurchasePackageInternal (PurchasePackage package);
	}
}
