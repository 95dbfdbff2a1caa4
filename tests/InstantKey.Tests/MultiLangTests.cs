/*
 * Loads language files through cls_Multi_lang and checks its strings and reading direction.
 */
using InstantKeyLibrary;
using Xunit;

namespace InstantKey.Tests
{
    public class MultiLangTests
    {
        [Theory]
        [InlineData("0409")]
        [InlineData("0411")]
        public void EnglishAndAnIdWithNoFileLoadEnglishLeftToRight(string lanID)
        {
            cls_Multi_lang lang = new cls_Multi_lang();
            lang.get_all_lan(lanID);

            Assert.False(lang.isRightToLeft);
            Assert.Equal("Count Down Timer", lang.Cat_n_CDT);
            Assert.Equal("Shut Down", lang.Fun_n_SHUTDOWN);
            Assert.Equal("Hibernate", lang.Fun_n_HIBERNATE);
            Assert.Equal("Sleep", lang.Fun_n_SLEEP);
        }

        [Fact]
        public void ArabicLoadsRightToLeft()
        {
            cls_Multi_lang lang = new cls_Multi_lang();
            lang.get_all_lan("0401");

            Assert.True(lang.isRightToLeft);
            Assert.NotEqual("Shut Down", lang.Fun_n_SHUTDOWN);
        }
    }
}
