/*
 * Drives one login-reward slot. Init paints its child sprites and number label from the reward
 * data. SwitchState later starts an animation in FixedUpdate: the slot shrinks, its background
 * swaps to the awarded look, it grows back, and then it calls the host. Children are found by
 * substrings of their names, so renaming a child in the scene breaks the match.
 */
using System;
using UnityEngine;

public class LoginRewardItem : MonoBehaviour
{
    public UIC_21_AcivityLogin Host;

    /// <summary>
    /// Animation phase: 0 is idle, 1 shrinks, 2 swaps the background, 3 grows and 4 is finished;
    /// only SwitchState moves it out of 0.
    /// </summary>
    private int state = 0;

    string[] IconNames = new string[]{ "jinbi", "baoshi", "di7tianjiangli" };
    /// <summary>
    /// Index 0 is the not-awarded background and index 1 the awarded one; SwitchIsAward only
    /// applies index 1.
    /// </summary>
    string[] BgSPNs = new string[] { "lique-up", "lique-douwn" };
    Vector3 scaleStep = Vector3.one;

    public void Init( bool isAward, byte iIconType, string strNo, string strShow )
    {
        for ( int a = 0; a < transform.childCount; a++ )
        {
            GameObject sub = transform.GetChild( a ).gameObject;

            if ( sub.name.Contains( "bgSe" ) )
            {
                if ( isAward )
                {
                    SetSPN( sub, BgSPNs[1], false );
                }
                else
                {
                    SetSPN( sub, BgSPNs[0], false );
                }
            }
            else if ( sub.name.Contains( "NumberLable" ) )
            {
                sub.GetComponent<UILabel>().text = strShow;
            }
            else if ( sub.name.Contains( "Icon" ) )
            {
                // Icon type 0 picks the sprite by strNo, where "2" and "3" set a sprite and "1"
                // leaves the child's existing sprite; type 7 uses the third name; any other type
                // leaves the icon unchanged.
                if ( iIconType == 0 )
                {
                    if ( strNo == "1" )
                    {

                    }
                    else if ( strNo == "2" )
                    {
                        SetSPN( sub, IconNames[0], true );
                    }
                    else if ( strNo == "3" )
                    {
                        SetSPN( sub, IconNames[1], true );
                    }
                }
                else if ( iIconType == 7 )
                {
                    SetSPN( sub, IconNames[2], true );
                }
            }
        }
    }

    void SwitchIsAward()
    {
        for ( int a = 0; a < transform.childCount; a++ )
        {
            GameObject sub = transform.GetChild( a ).gameObject;

            if ( sub.name.Contains( "bgSe" ) )
            {
                {
                    SetSPN( sub, BgSPNs[1], false );
                }
            }
        }
    }

    void SetSPN( GameObject go, string spn, bool needMPP )
    {
        UISprite uiSprite = go.GetComponent<UISprite>();
        if ( uiSprite != null )
        {
            uiSprite.spriteName = spn;
            if ( needMPP )
            {
                // Only icons are resized to their sprite; backgrounds keep their laid-out size.
                uiSprite.MakePixelPerfect();
            }
        }
    }

	public void SwitchState( UIC_21_AcivityLogin host )
	{
		Host = host;

		// A step of 0.02 per axis takes about fifty fixed steps to shrink from scale one, and
		// about fifty more to grow back.
		scaleStep = Vector3.one * 0.02f;
		state = 1;
	}

	void FixedUpdate()
	{
		if ( state == 1 )
		{
			transform.localScale -= scaleStep;
			if ( transform.localScale == Vector3.zero )
			{
				state++;
			}
		}
		else if ( state == 2 )
		{
			SwitchIsAward();
			state++;
		}
		else if ( state == 3 )
		{
			transform.localScale += scaleStep;
			if ( transform.localScale == Vector3.one )
			{
				state++;
			}
		}
		else if ( state == 4 )
		{
			// State is not advanced past 4, so this call is made on each fixed step while the
			// component stays enabled.
			Host.JumpOutThis();
		}
	}
}
