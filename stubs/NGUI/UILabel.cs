// Stand-in of NGUI's UILabel: a widget that holds its text; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] bool mPassword;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>Whether the text shows as asterisks.</summary>
    public bool password { get { return mPassword; } set { mPassword = value; } }

    /// <summary>Size of the text in font-size units: half a unit a character (colour tags left out), one a line.</summary>
    public Vector2 relativeSize
    {
        get
        {
            string[] lines = System.Text.RegularExpressions.Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
            return new Vector2(longest * 0.5f, lines.Length);
        }
    }
}
