/*
 * Holds a hero with its skill and ring skill; ToString joins hero number and skill number.
 */
using UnityEngine;
public class HeroAndSkill
{
	public QueryHeroInfoRe heroData;
	public HeroSkillData skillData;
	public HeroSkillData ringSkillData;
	
	public override string ToString ()
	{
		string tempContent = string.Empty;
			
		tempContent = heroData.getHeroNo() + "," + skillData.No;

		return tempContent;
	}
}
