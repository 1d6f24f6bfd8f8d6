/*
 * Redeems coupon codes. The OK button stays disabled while the input is empty, and a code already
 * recorded on the device is rejected at once. Any other code is checked in a coroutine against a
 * downloaded JSON list. A matching entry adds its size as mana, appends the code to the stored
 * list and saves. A loading lock covers the screen until the check ends, and then the panel
 * closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class YSCouponPanel : YSPopUpPanel
{
	public static YSCouponPanel Instance;
	public InputField m_couponInputField;
	public Button m_okButton;
	public AudioClip m_couponRewardFx;

	protected void Awake ()
	{
		base.Awake ();

		Instance = this;
	}

	public override void Open ()
	{
		base.Open ();

		m_couponInputField.text = string.Empty;
	}

	void Update ()
	{
		if( string.IsNullOrEmpty (m_couponInputField.text) )
		{
			m_okButton.interactable = false;
		}
		else
		{
			m_okButton.interactable = true;
		}
	}

	public void OnSendButtonClicked ()
	{
		bool isUsedCoupon = false;
		string prevCouponSting = ObscuredPrefs.GetString ("prev_coupon_list", string.Empty);

		if( !string.IsNullOrEmpty(prevCouponSting) )
		{
			// Used codes are kept as one string joined by ';'. After ABC is first redeemed the
			// string is ';ABC', which splits into an empty entry and ABC.
			string[] prevCouponList = prevCouponSting.Split (';');

			for (int i = 0; i < prevCouponList.Length; i++) 
			{
				if( m_couponInputField.text.Equals (prevCouponList[i]))
				{
					isUsedCoupon = true;
				}
			}
		}

		if (isUsedCoupon) 
		{
			YSDialogPanel.Instance.Open ("쿠폰", "이미 사용한 쿠폰입니다.", "확인", null);
			m_couponInputField.text = string.Empty;
		}
		else
		{
			StartCoroutine (CoCheckCoupon());
		}
	}

	IEnumerator CoCheckCoupon ()
	{
		YSLoadingLockPanel.Instance.Open ();

		// Appending Time.time as the query makes each request URL different, for example ?12.5.
		WWW www = new WWW (YSGameManager.Instance.m_couponCheckUrl + "?" + Time.time.ToString ());

		yield return www;

		if (!string.IsNullOrEmpty (www.error)) 
		{
			YSDialogPanel.Instance.Open ("접속 오류", "인터넷 연결 확인 후 다시 시도해주세요.", "확인", null);
		}
		else 
		{
			bool isCorrectCoupon = false;
			// A response that is not a JSON array becomes an empty list, so it ends in the
			// invalid-coupon dialog.
			ArrayList allDataList = YSMiniJSON.JsonDecode (www.text) as ArrayList ?? new ArrayList ();

			for (int i = 0; i < allDataList.Count; i++) 
			{
				Hashtable couponHash = (Hashtable)allDataList [i];

				if (couponHash["coupon"].ToString ().Equals (m_couponInputField.text)) 
				{
					int size = int.Parse (couponHash ["size"].ToString ());
					YSDialogPanel.Instance.Open ("쿠폰", string.Format("쿠폰 {0}장을 받았습니다.", size), "확인", null);

					YSSoundManager.Instance.PlayFx(m_couponRewardFx);
					YSPlayerData.AddMana (size);

					ObscuredPrefs.SetString ("prev_coupon_list", ObscuredPrefs.GetString("prev_coupon_list")+";"+m_couponInputField.text);

					YSPlayerData.Save();
					isCorrectCoupon = true;
					break;
				}
			}

			if (!isCorrectCoupon) 
			{
				YSDialogPanel.Instance.Open ("쿠폰", "기간 만료 또는 사용이 불가능한 쿠폰입니다.", "확인", null);
			}
		}

		m_couponInputField.text = string.Empty;

		YSLoadingLockPanel.Instance.Close ();

		// The panel closes one frame after the loading lock is closed.
		yield return null;

		Close ();
	}
}
