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
            Assert.Equal("label2", table.GetSpriteName("2", 1));
            Assert.Equal("star2", table.GetSpriteName("2", 2));
            Assert.Equal("frame2", table.GetSpriteName("2", 3));
            Assert.Equal("branch2", table.GetSpriteName("2", 4));
            Assert.Equal(string.Empty, table.GetSpriteName("3", 1));
            Assert.Equal(new Color(1f, 0.5f, 0f, 1f), table.GetColorRGB("1"));
            Assert.Equal(Color.white, table.GetColorRGB("2"));
        }
    }
}
