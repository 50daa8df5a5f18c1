/*
 * Moves a group of soldiers as one charge. BuildSquad takes the members once, reparents their
 * models under this object, starts each walking and tweens it upward with iTween over a
 * speed-based duration. While the charge runs, FixedUpdate maps each member's position to an
 * enemy-grid row and calls DoAttackPositionOnEnemyMap to hit the enemy at that row and the
 * member's column. Each finished tween calls OnChargeFinished, and the call that brings
 * MemberCount to zero stops the search and destroys the models and the squad.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 骑兵小队（士兵聚合多个骑兵并移动）
/// </summary>
public class CavalrySquad : MonoBehaviour
{
	private AttackSceneView ASV;
	private Dictionary<string, EnemyItemModel> EnemyDict;
	
	/// <summary>
	/// 小队成员
	/// </summary>
	private List<SoldierItemModel> m_Members = new List<SoldierItemModel>();
	
	/// <summary>
	/// 碰到敌人的最大行数
	/// </summary>
	private List<int> m_MeetEnemyMaxRows = new List<int>();
	
	private bool isBuild = false;
	
	/// <summary>
	/// 是否开启检索
	/// </summary>
	private bool isSearchingOn = false;
	
	private int fixedCount;
	
	private static int SQUAD_NO = 0;
	
	public void BuildSquad(List<BaseItemModel> p_Members)
	{
		// Makes the build one-shot; a second call would otherwise append the members again.
		if(isBuild) return;
		isBuild = true;
		gameObject.name = "CavalrySquad_"+(++SQUAD_NO);
		ASV = EnemyItemManager.m_Instence._attackSceneView;
		EnemyDict = EnemyItemManager.m_Instence._enemyObj;
		for(int i=0;i<p_Members.Count;i++)
		{
			m_Members.Add(p_Members[i] as SoldierItemModel);
			// One row limit per member, kept at the same index as m_Members and starting at the
			// grid's last row.
			m_MeetEnemyMaxRows.Add(AttackSceneView.gridRow-1);
		}
		if(m_Members.Count>0)
		{
			// Placing the squad under the first member's parent at the origin with unit scale
			// means its transform adds no offset or scaling to the members moved under it.
			transform.parent = m_Members[0].m_Model.transform.parent;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
		}
		else
		{
			OnChargeFinished();
			return;
		}
		
		SoldierItemModel p_Member = null;
		SoldierItemModel p_LastMember = null;
		
		for(int i=0;i<m_Members.Count;i++)
		{
			p_Member = m_Members[i];
			p_Member.m_Model.transform.parent = this.transform;
			p_Member.m_Model.transform.localPosition += new Vector3(0,0,-2);
			
			p_Member.animation2D.Play("walk");			
			
			if(p_Member._col <= m_SquadStartCol) m_SquadStartCol = p_Member._col;
			if(p_Member._col >= m_SquadEndCol)   m_SquadEndCol = p_Member._col;
			if(p_Member._row <= m_SquadStartRow) m_SquadStartRow = p_Member._row;
			// p_LastMember ends as the last member whose row reaches the running maximum; its
			// position sets the travel distance below.
			if(p_Member._row >= m_SquadEndRow)   
			{
				m_SquadEndRow = p_Member._row;
				p_LastMember = p_Member;
			}
		}
		p_Member = null;
		// Example: localPosition.y 100 and localScale.y 40 give EndX = 512 - 100 + 20 = 432.
		float EndX=512f-p_LastMember.m_Model.transform.localPosition.y+p_LastMember.m_Model.transform.localScale.y/2f;
		
		FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(m_Members[0].GetsoldierItemInfoVo.freeType).sound,0);
		isSearchingOn = true;
		MemberCount=m_Members.Count;
		for(int i = 0; i<m_Members.Count; i++){
			// Duration is distance over the member's own speed, so 432 / 216 = 2 seconds; each
			// tween moves straight up by Screen.height from the current world position, with z set
			// to 0.
			float time = EndX / (m_Members[i].GetsoldierItemInfoVo.speed);
			
			iTween.MoveTo(m_Members[i].m_Model,iTween.Hash("time",time * 1f,"position",new Vector3(m_Members[i].m_Model.transform.position.x, m_Members[i].m_Model.transform.position.y+Screen.height, 0),"oncomplete","OnChargeFinished","oncompletetarget",this.gameObject,"easeType",iTween.EaseType.linear));
		}
	}
	
	private void FixedUpdate()
	{
		if(!isSearchingOn)
		{
			return;
		}
		for(int i=0;i<m_Members.Count;i++)
		{
			// pos[0] is the row; -1 means the position lies outside the enemy map.
			int[] pos = ASV.CheckInEnemyMap(m_Members[i].m_Model.transform.position);
			if(pos[0]==-1)
			{
				continue;
			}
			// Lowering the limit to row - 1 makes each member strike a row once: with gridRow 10
			// the limit starts at 9, entering row 9 attacks and sets 8, later frames in row 9 are
			// skipped, and entering row 8 attacks again.
			if(pos[0]<= m_MeetEnemyMaxRows[i])
			{
				m_MeetEnemyMaxRows[i] = pos[0]-1;
				DoAttackPositionOnEnemyMap(pos[0],m_Members[i]._col,m_Members[i]);
			}
		}
	}
	
	private void DoAttackPositionOnEnemyMap(int row,int col,SoldierItemModel soldier)
	{
		EnemyItemModel p_Enemy = null;
		// Enemies are keyed as row_col, so row 3, column 5 gives "3_5"; with no such key nothing
		// is hit.
		string key = row+"_"+col;
		if(EnemyDict.ContainsKey(key))
		{
			p_Enemy = EnemyItemManager.m_Instence._enemyObj[key];
			if(p_Enemy.m_Model==null ||p_Enemy==null || p_Enemy.statusMove == false)
			{
				return;
			}
			if(p_Enemy.statusMove == true && p_Enemy.m_Model!=null)
			{
				string soldierBufInfo=soldier.soldierPro.GetVerifyBufInfo();
				string enemyBufInfo=p_Enemy.enemyPro.GetVerifyBufInfo();
				Dictionary<string ,float>soldierDic=DDPLogic.s_Instance.changeAdditionAttack(soldier.soldierPro.addAttack,soldier.soldierPro.DicaddAttackPra,
					SoldierEffectHpManager.s_Instance.getSoldierAttack(soldier.GetsoldierItemInfoVo.type,soldier.GetsoldierItemInfoVo.attack));
				// Damage combines the soldier's effective attack, the enemy's defense and its
				// defense bonuses, the soldier's defmul and the bonus map built above; NpcChange
				// applies it with the soldier's pausetime.
				int damageValue=BattleValue.Instence.soldierAttack(SoldierEffectHpManager.s_Instance.getSoldierAttack(soldier.GetsoldierItemInfoVo.type,soldier.GetsoldierItemInfoVo.attack),
					p_Enemy.enemyItemvo.defense,soldier.GetsoldierItemInfoVo.defmul,soldierDic,p_Enemy.enemyPro.adddefense);
				EnemyItemManager.m_Instence.NpcChange(p_Enemy,damageValue,soldier.GetsoldierItemInfoVo.pausetime);
				AttackEffect.m_This.attackEffect(soldier.GetsoldierItemInfoVo.freeType,p_Enemy.enemyPar,p_Enemy,15);
				FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(soldier.GetsoldierItemInfoVo.freeType).sound,0);
			}
		}
	}
	
	private int MemberCount;
	
	private void OnChargeFinished()
	{
		// Called once per finished member tween; earlier calls return here, and only the one
		// reaching zero tears down.
		MemberCount--;
		if(MemberCount!=0)
		{
			return;
		}
		isSearchingOn=false;

		if(m_Members == null) return;

		for(int i=0;i<m_Members.Count;i++)
		{
			// Each model is moved back under the squad's parent first, because destroying this
			// object in Unity also destroys its children; removing the models is left to
			// DestroyGameObject.
			m_Members[i].m_Model.transform.parent = this.transform.parent;
			m_Members[i].DestroyGameObject();
		}
		m_Members=null;
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// 士兵技能作用范围开始列
	/// </summary>
	private int m_SquadStartCol;
	
	/// <summary>
	/// 士兵技能作用范围结束列
	/// </summary>
	private int m_SquadEndCol;
	
	/// <summary>
	/// 士兵技能作用范围开始行
	/// </summary>
	private int m_SquadStartRow;
	
	/// <summary>
	/// 士兵技能作用范围结束行
	/// </summary>
	private int m_SquadEndRow;
}
