// Stand-in for the in-app purchasing service; billing is not rebuilt. Its store holds the products that it was given
// and answers every purchase unpaid; only a test's own call sets TestPays, and then it pays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product aProduct);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> aCallback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public enum ProductType
	{
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedTitle;
		public string localizedDescription;
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string aId)
		{
			return all.FirstOrDefault(aProduct => aProduct.definition.id == aId);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> mProducts = new List<string>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule aModule)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string aId, ProductType aType)
		{
			mProducts.Add(aId);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static bool TestPays;

		/// <summary>
		/// Here the listener is told inside this call that the store is ready, while Unity's
		/// purchasing initializes asynchronously and calls back later.
		/// </summary>
		public static void Initialize(IStoreListener aListener, ConfigurationBuilder aBuilder)
		{
			StandInStore aStore = new StandInStore(aListener, aBuilder.mProducts);
			aListener.OnInitialized(aStore, aStore);
		}
	}

	internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private readonly IStoreListener mListener;

		public ProductCollection products { get; }

		public StandInStore(IStoreListener aListener, List<string> aIds)
		{
			mListener = aListener;
			// Each product's title is its id and its description and price are empty, while the
			// real store fills these from its catalogue.
			products = new ProductCollection
			{
				all = aIds.Select(aId => new Product { definition = new ProductDefinition { id = aId }, metadata = new ProductMetadata { localizedTitle = aId, localizedDescription = "", localizedPriceString = "" }, availableToPurchase = true }).ToArray()
			};
		}

		public void InitiatePurchase(Product aProduct)
		{
			if (UnityPurchasing.TestPays)
			{
				mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = aProduct });
			}
			else
			{
				mListener.OnPurchaseFailed(aProduct, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(IStoreExtension)this;
		}

		// Nothing was bought here before, so nothing is restored.
		public void RestoreTransactions(Action<bool> aCallback)
		{
			aCallback(true);
		}
	}
}
