/*
 * Holds one skill's prices; the next level-up price ignores the level passed.
 */
using UnityEngine;

public class YSSkillInfo {
	public SkillTypes m_skillType;
	public long m_unlockPrice;
	public long m_baseLevelUpPrice;

	public long GetNextLevelUpPrice(int level) {
		return m_baseLevelUpPrice;
	}
}
