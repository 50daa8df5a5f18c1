/*
 * These tests check two XML-backed config tables. Setting Data parses the rows and keys them by
 * their No attribute, and the lookup methods then return sprite names, colors and troop values.
 * The troop test switches the current culture to one that uses "," as its decimal separator and
 * restores it in finally, to show that attributes written with "." still give the same floats.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ConfigTableTests
    {
        [Fact]
        public void HeroColorConfigReadsItsRowsFromXml()
        {
            HeroColorConfigXmlVO table = new HeroColorConfigXmlVO();
            table.Data = "<HeroColorConfig>"
                + "<Property No=\"1\" Name=\"white\" ColorStarSPN=\"star1\" ColorLableSPN=\"1,0.5,0,1\" ColorFrameSPN=\"frame1\" ColorBranchSPN=\"branch1\"/>"
                + "<Property No=\"2\" Name=\"green\" ColorStarSPN=\"star2\" ColorLableSPN=\"label2\" ColorFrameSPN=\"frame2\" ColorBranchSPN=\"branch2\"/>"
                + "</HeroColorConfig>";

            Assert.Equal(2, table.mHeroColorConfigDict.Count);
            // The second argument picks the column: 1 label, 2 star, 3 frame, 4 branch.
            Assert.Equal("label2", table.GetSpriteName("2", 1));
            Assert.Equal("star2", table.GetSpriteName("2", 2));
            Assert.Equal("frame2", table.GetSpriteName("2", 3));
            Assert.Equal("branch2", table.GetSpriteName("2", 4));
            // A number with no row gives an empty string, not an exception.
            Assert.Equal(string.Empty, table.GetSpriteName("3", 1));
            // Row 1's label column "1,0.5,0,1" is read as comma-separated RGBA.
            Assert.Equal(new Color(1f, 0.5f, 0f, 1f), table.GetColorRGB("1"));
            // Row 2's label "label2" is not a list of numbers, so the color falls back to white.
            Assert.Equal(Color.white, table.GetColorRGB("2"));
        }

        [Fact]
        public void TroopConfigReadsItsDecimalsAlikeOnADeviceThatWritesThemWithAComma()
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            // Cloned from the invariant culture, because that culture is read-only and its
            // separators cannot be changed in place.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            // The finally block restores the old culture even when an assert fails.
            CultureInfo.CurrentCulture = comma;
            try
            {
                TroopConfigXmlVO table = new TroopConfigXmlVO();
                table.Data = "<TroopConfig>"
                    + "<Property No=\"101\" NextLevelNo=\"102\" LevelExp=\"100\" Name=\"4-93-1\" Module=\"Soldier_1\" AttSpe=\"0\" IsSpe=\"0\" Skill=\"fighter\" SkillName=\"Hit_Sword\""
                    + " attackFps=\"10\" Fps1=\"10\" nomalFps=\"10\" walkFps=\"10\" speed=\"600\" DelayTime=\"0.3\" SoldierType=\"1\" Color=\"1\" Attack=\"10\" Rate=\"1\" Combo=\"1\" CostCoin=\"0\""
                    + " PauseTime=\"0.25\" DefMul=\"1.05\" SuckMul=\"0.5\" CommonAtk=\"10\" CommonAtkAdd=\"0\" CommonCombo=\"1\" CommonComboAdd=\"0\" Icon=\"1\"/>"
                    + "</TroopConfig>";

                TroopConfigItemData troop = table.getTroopConfig("101");
                // Under a "," culture, parsing "0.3" with current-culture rules would give a
                // different number, so these asserts show the table reads decimals without
                // depending on the culture.
                Assert.Equal(0.3f, troop.DelayTime);
                Assert.Equal(0.25f, troop.PauseTime);
                // The DefMul attribute is read into the property spelled Defmul.
                Assert.Equal(1.05f, troop.Defmul);
                Assert.Equal(0.5f, troop.SuckMul);
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }
        }
    }
}
