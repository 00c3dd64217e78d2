// Stand-in for Unity IAP (UnityEngine.Purchasing): billing is not rebuilt. Initialize answers on the next frame with
// a controller of the configured products, none owned; no purchase is made here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    /// <summary>
    /// Empty here, unlike Unity IAP's enum, which has members such as PurchasingUnavailable, so no
    /// failure reason can be named.
    /// </summary>
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    // Store-specific ids matter only to a real store, so none are kept.
    public class IDs : IEnumerable
    {
        public void Add(string id, params string[] stores) { }
        IEnumerator IEnumerable.GetEnumerator() => Array.Empty<string>().GetEnumerator();
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
        public T Configure<T>() where T : IStoreConfiguration => (T)(IStoreConfiguration)this;
        void IGooglePlayConfiguration.SetPublicKey(string key) { }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public string receipt { get; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        public Product[] all { get; }
        internal ProductCollection(Product[] all) { this.all = all; }
    }

    public class PurchaseEventArgs { public Product purchasedProduct { get; } }

    public interface IStoreController { ProductCollection products { get; } }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { products = new ProductCollection(builder.products.Select(d => new Product(d)).ToArray()) };
            // Always succeeds on the next frame, listing the configured products; Unity IAP may
            // instead call OnInitializeFailed, which this listener lacks.
            Engine.NextFrame(() => listener.OnInitialized(store, store));
        }

        /// <summary>
        /// Empty here; in Unity IAP it clears the log of transactions already processed.
        /// </summary>
        public static void ClearTransactionLog() { }

        private class Store : IStoreController, IExtensionProvider { public ProductCollection products { get; set; } }
    }
}
