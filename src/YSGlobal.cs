/// <summary>
/// 공용 함수
/// </summary>
public class YSGlobal
{
    /// <summary>
    /// 화면에 보여줄 돈 문자열 (세 자리마다 쉼표)
    /// </summary>
    public static string GetMoneyString(long money)
    {
        return money.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
