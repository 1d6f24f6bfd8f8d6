// Stand-in for the Google Analytics plugin (GoogleAnalyticsV4 and its hit builders): each hit is
// printed to the console instead of being sent.
using System;
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>
    /// Each Log method here only writes the hit to the console, while the real plugin sends it to
    /// Google Analytics.
    /// </summary>
    public void LogScreen(string title)
    {
        Console.WriteLine("[GA] screen: " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Console.WriteLine("[GA] event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " = " + value);
    }

    /// <summary>
    /// Every item is printed as given, with empty strings and zero for any field that was never
    /// set.
    /// </summary>
    public void LogItem(ItemHitBuilder builder)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[GA] item: transaction {0}, {1} (sku {2}, category {3}), price {4}, quantity {5}",
            builder.GetTransactionID(), builder.GetName(), builder.GetSKU(), builder.GetCategory(), builder.GetPrice(), builder.GetQuantity()));
    }

    public void LogTransaction(TransactionHitBuilder builder)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[GA] transaction: {0}, affiliation {1}, revenue {2}, tax {3}, shipping {4}",
            builder.GetTransactionID(), builder.GetAffiliation(), builder.GetRevenue(), builder.GetTax(), builder.GetShipping()));
    }
}

/// <summary>An item hit: one product of a transaction.</summary>
public class ItemHitBuilder
{
    private string m_transactionId = string.Empty, m_name = string.Empty, m_sku = string.Empty, m_category = string.Empty;
    private double m_price;
    private long m_quantity;

    public ItemHitBuilder SetTransactionID(string transactionId) { m_transactionId = transactionId; return this; }
    public ItemHitBuilder SetName(string name) { m_name = name; return this; }
    public ItemHitBuilder SetSKU(string sku) { m_sku = sku; return this; }
    public ItemHitBuilder SetCategory(string category) { m_category = category; return this; }
    public ItemHitBuilder SetPrice(double price) { m_price = price; return this; }
    public ItemHitBuilder SetQuantity(long quantity) { m_quantity = quantity; return this; }

    public string GetTransactionID() { return m_transactionId; }
    public string GetName() { return m_name; }
    public string GetSKU() { return m_sku; }
    public string GetCategory() { return m_category; }
    public double GetPrice() { return m_price; }
    public long GetQuantity() { return m_quantity; }
}

/// <summary>A transaction hit: the totals of one purchase.</summary>
public class TransactionHitBuilder
{
    private string m_transactionId = string.Empty, m_affiliation = string.Empty;
    private double m_revenue, m_tax, m_shipping;

    public TransactionHitBuilder SetTransactionID(string transactionId) { m_transactionId = transactionId; return this; }
    public TransactionHitBuilder SetAffiliation(string affiliation) { m_affiliation = affiliation; return this; }
    public TransactionHitBuilder SetRevenue(double revenue) { m_revenue = revenue; return this; }
    public TransactionHitBuilder SetTax(double tax) { m_tax = tax; return this; }
    public TransactionHitBuilder SetShipping(double shipping) { m_shipping = shipping; return this; }

    public string GetTransactionID() { return m_transactionId; }
    public string GetAffiliation() { return m_affiliation; }
    public double GetRevenue() { return m_revenue; }
    public double GetTax() { return m_tax; }
    public double GetShipping() { return m_shipping; }
}
