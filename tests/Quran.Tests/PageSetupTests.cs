/*
 * Checks that line settings saved for a page can be read back, and that a second save for the same
 * page changes only the lines it lists. A random page number from 1000 to 999999 is used each run.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Quran.Tests
{
    public class PageSetupTests
    {
        public PageSetupTests()
        {
            Library.Init();
        }

        [Fact]
        public void PageSettingsAreInsertedThenUpdatedAndReadBack()
        {
            PageSetup setup = new PageSetup();
            int page = new Random().Next(1000, 1000000);

            setup.setPageSettings(page, new List<lineSetting> { new lineSetting(1, 1.5f, 12), new lineSetting(2, 0.5f, 14) });
            setup.setPageSettings(page, new List<lineSetting> { new lineSetting(2, 2.25f, 16) });
            List<lineSetting> lines = setup.getPageSettings(page);

            Assert.Equal(2, lines.Count);
            Assert.Equal(new[] { 1, 2 }, new[] { lines[0].lineNumber, lines[1].lineNumber });
            Assert.Equal(1.5f, lines[0].charachterSpacing);
            Assert.Equal(12, lines[0].fontSize);
            Assert.Equal(2.25f, lines[1].charachterSpacing);
            Assert.Equal(16, lines[1].fontSize);
        }
    }
}
