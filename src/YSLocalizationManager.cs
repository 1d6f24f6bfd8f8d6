using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 로컬라이징 리소스 매니저
/// </summary>
public class YSLocalizationManager
{
    /// <summary>
    /// 텍스트 딕셔너리
    /// </summary>
    private static Dictionary<string, string>[] m_textDictList = new Dictionary<string, string>[System.Enum.GetNames(typeof(LanguageTypes)).Length];

    /// <summary>
    /// 키 스택
    /// </summary>
    private static Stack m_keyStack = new Stack();

    /// <summary>
    /// 일괄 데이터 로드(파일 경로로)
    /// </summary>
    /// <param name="dataFilePath"></param>
    public static void LoadData(LanguageTypes languageType, string dataFilePath)
    {
        //load text file
        TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);

        //load data
        LoadData(languageType, allDataText);
    }

    /// <summary>
    /// 일괄 데이터 로드
    /// </summary>
    public static void LoadData(LanguageTypes languageType, TextAsset allDataText)
    {
        //텍스트 데이터에 이전 것이 들어가 있을 경우
        if (m_textDictList[(int)languageType] != null)
        {
            //내용 모두 삭제
            m_textDictList[(int)languageType].Clear();
        }

        //모든 데이터가 담긴 해시
        Hashtable allDataHash = (Hashtable)YSMiniJSON.JsonDecode(allDataText.text);

        //해당 나라에 해당 언어가 있을 경우에만
        AddText(languageType, (Hashtable)allDataHash["Texts"]);
    }

    /// <summary>
    /// 텍스트 추가
    /// </summary>
    /// <param name="hash"></param>
    public static void AddText(LanguageTypes languageType, Hashtable hash)
    {
        //해시테이블 키 모두 구하기
        foreach (string mainKey in hash.Keys)
        {
            //키스택에 추가
            m_keyStack.Push(mainKey);

            //텍스트 추가일 경우
            if (hash[mainKey].GetType() == typeof(string))
            {
                //데이터 추가
                if (m_textDictList[(int)languageType] == null)
                {
                    // Each language's dictionary is created on the first string leaf, so it stays
                    // null if the file has no leaves.
                    m_textDictList[(int)languageType] = new Dictionary<string, string>();
                }

                // Dictionary.Add throws on a duplicate key, so two leaves with the same dotted
                // path fail the load.
                m_textDictList[(int)languageType].Add(GetKeyStringFromStack(m_keyStack), hash[mainKey].ToString());
            }
            //JSON 내부의 Hashtable일 경우 재귀호출
            else
            {
                //다시
                AddText(languageType, (Hashtable)hash[mainKey]);
            }

            //키 스택 반환
            m_keyStack.Pop();
        }
    }

    /// <summary>
    /// 해당 키에 대한 단어 반환
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetText(string key)
    {
        //현재 언어 타입에 해당하는 리소스 반환
        LanguageTypes currentLanguageType = YSPlayerManager.Instance.CurrentLanguageType;

        //해당 키가 있을 경우에만
        if (m_textDictList[(int)currentLanguageType].ContainsKey(key))
        {
            // The current language must already be loaded; otherwise its dictionary is null and
            // ContainsKey throws.
            return m_textDictList[(int)currentLanguageType][key];
        }

        // An unknown key gives an empty string, not the key itself.
        return string.Empty;
    }

    /// <summary>
    /// 스택으로부터 임시 키 문자열 반환
    /// </summary>
    /// <param name="stack"></param>
    /// <returns></returns>
    private static string GetKeyStringFromStack(Stack stack)
    {
        // Stack.ToArray lists the top first, so the reverse loop puts the root key first. For
        // example, {"Dialog":{"Quit":{"Content":...}}} gives "Dialog.Quit.Content".
        string keyString = string.Empty;

        //스택을 배열로
        object[] stackToArray = stack.ToArray();

        //역순으로 출력
        for (int i = stackToArray.Length - 1; i >= 0; i--)
        {
            //내용 추가
            keyString += stackToArray[i] + ".";
        }

        //마지막 '.'삭제
        keyString = keyString.TrimEnd('.');

        return keyString;
    }
}
