/*
 * Shows one achievement row with its title and goal, a strip of medals for claimed levels, and a
 * reward button, all read from YSPlayerData. SetAchievementInfo must run first to set the type and
 * icon. RefreshAll redraws the title and medals, and Refresh, which Update also calls every frame,
 * picks between the completed, claimable and in-progress states. Claiming a reward refreshes the
 * main scene and the achievement panel, then shows the amount in a dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSAchievementMenuItem : YSMenuItem
{
	public Text m_titleText;
	public Button m_rewardButton;
	public Text m_rewardText;
	public Text m_targetValueText;

	AchievementTypes m_achievementType;
	YSAchievementInfo m_info;
	public Image m_icon;
	public Image[] m_medalIconList;
	public Sprite m_medalRewardedSprite;
	public Sprite m_medalNotRewardedSprite;
	public Sprite[] m_iconSpriteList;
	public AudioClip m_rewardFx;

	void Update ()
	{
		Refresh ();	
	}

	public void SetAchievementInfo (AchievementTypes achievementType)
	{
		m_achievementType = achievementType;
		m_info = YSAchievementDataManager.GetAchievmentInfo (m_achievementType);

		// The enum value is used as the sprite index, so m_iconSpriteList needs one sprite per
		// achievement type, in enum order.
		m_icon.sprite = m_iconSpriteList[(int)achievementType];
	}

	public void OnRewardButtonClicked ()
	{
		// The reward is looked up at the current next-reward level before RewardAchievement is
		// called, then truncated to int for the dialog.
		int rewardMoney = (int)YSAchievementDataManager.GetAchievmentInfo (m_achievementType).LevelInfoList [YSPlayerData.NextAchievementRewardLevel (m_achievementType)].RewardValue;
		YSPlayerData.RewardAchievement (m_achievementType);

		YSMainSceneManager.Instance.RefreshAllUI ();
		YSAchievementMenuPanel.Instance.RefreshAll ();
		YSDialogPanel.Instance.Open("업적 보상",
			string.Format (YSLocalizationManager.GetText("Dialog.AdRewared.Content"), rewardMoney), 
			YSLocalizationManager.GetText("Dialog.OK"), null);
		YSSoundManager.Instance.PlayFx (m_rewardFx);
	}

	public override void RefreshAll ()
	{
		double achievementGoal = 0;

		// When every level has been rewarded there is no next level to index, so the title uses
		// the last level's goal; with 5 levels that is index 4.
		if( YSPlayerData.IsAllRewardedAchievement(m_achievementType) )
		{
			achievementGoal = YSAchievementDataManager.GetAchievmentInfo (m_achievementType).LevelInfoList [YSAchievementDataManager.GetAchievmentInfo (m_achievementType).LevelInfoList.Count-1].GoalValue;
		}
		else
		{
			achievementGoal = YSAchievementDataManager.GetAchievmentInfo (m_achievementType).LevelInfoList [YSPlayerData.NextAchievementRewardLevel (m_achievementType)].GoalValue;
		}

		m_titleText.text = string.Format(YSLocalizationManager.GetText("Achievement."+m_achievementType.ToString() + ".Title"), achievementGoal);

		for (int i = 0; i < m_medalIconList.Length; i++) 
		{
			// Medals below the next reward level count as claimed: if the next level is 2, medals
			// 0 and 1 get the rewarded sprite and the rest get the other one.
			if( i < YSPlayerData.NextAchievementRewardLevel (m_achievementType) )
			{
				m_medalIconList [i].sprite = m_medalRewardedSprite;
			}
			else
			{
				m_medalIconList [i].sprite = m_medalNotRewardedSprite;
			}
		}

		Refresh ();
	}

	public void Refresh ()
	{
		if (YSPlayerData.IsAllRewardedAchievement(m_achievementType)) 
		{
			m_rewardButton.interactable = false;
			m_rewardText.text = "완료";
			m_targetValueText.text = string.Empty;
			m_boughtFrame.enabled = true;
			m_availableFrame.enabled = false;
		}
		else if(YSPlayerData.IsAchievementRewardable (m_achievementType))
		{
			m_rewardButton.interactable = true;
			m_rewardText.text = "보상 받기";
			m_targetValueText.text = string.Empty;
			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = true;
		}
		else
		{
			m_rewardButton.interactable = false;
			m_rewardText.text = string.Empty;
			// Shows progress as the achieved value over the next level's goal, for example 30/50.
			m_targetValueText.text = YSPlayerData.CurrentAchievedValue (m_achievementType)+"/"+YSAchievementDataManager.GetAchievmentInfo (m_achievementType).LevelInfoList [YSPlayerData.NextAchievementRewardLevel (m_achievementType)].GoalValue;
			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = false;
		}
	}
}
