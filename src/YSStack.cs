using System.Collections.Generic;

/// <summary>
/// 팝업 패널 스택
/// </summary>
public class YSStack
{
    private List<object> m_itemList = new List<object>();

    public int Count
    {
        get
        {
            return m_itemList.Count;
        }
    }

    /// <summary>
    /// 넣기 (moveToTop: 이미 있는 항목은 두 번 쌓지 않고 맨 위로 옮김)
    /// </summary>
    public void Push(object item, bool moveToTop)
    {
        if (moveToTop)
        {
            m_itemList.Remove(item);
        }

        m_itemList.Add(item);
    }

    public object Pop()
    {
        object item = Peek();
        m_itemList.RemoveAt(m_itemList.Count - 1);
        return item;
    }

    public object Peek()
    {
        return m_itemList[m_itemList.Count - 1];
    }

    public void Clear()
    {
        m_itemList.Clear();
    }
}
