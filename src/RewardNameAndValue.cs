/*
 * Shows one reward value. Types 0, 1 and 2 write the value into the label, and any other type
 * hides the widget.
 */
using UnityEngine;

public class RewardNameAndValue : MonoBehaviour
{

    public UISprite mPropertyIconSpirte;
    public UILabel mPropertyValueLabel;

    string[] mSpriteNames = new string[] { "jinbi", "baoshi", "longlin" };

    void OnDestroy()
    {
        mPropertyIconSpirte = null;
    }

    public void SetValue( int pType, int pValue )
    {
        // The widget is activated first, so a later call with a known type shows it again after it
        // was hidden. The icon sprite is not changed.
        gameObject.SetActive( true );

        if ( pType == 0 )
        {
            TaijiTools.SetLabelText( mPropertyValueLabel, pValue.ToString() );
        }
        else if ( pType == 1 )
        {
            TaijiTools.SetLabelText( mPropertyValueLabel, pValue.ToString() );
        }
        else if ( pType == 2 )
        {
            TaijiTools.SetLabelText( mPropertyValueLabel, pValue.ToString() );
        }
        else
        {
            gameObject.SetActive( false );
        }
    }
}
