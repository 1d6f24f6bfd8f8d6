/// <summary>
/// 마켓과 판매 국가 쌍 (딕셔너리 키, 값으로 비교)
/// </summary>
public struct YSMarketKey
{
    public MarketTypes m_marketType;
    public SalesCountryTypes m_salesCountryType;

    public YSMarketKey(MarketTypes marketType, SalesCountryTypes salesCountryType)
    {
        m_marketType = marketType;
        m_salesCountryType = salesCountryType;
    }
}
