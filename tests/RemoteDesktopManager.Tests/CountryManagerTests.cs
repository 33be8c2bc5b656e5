using Daldevel.RemoteDesktopManager.Managers;
using Xunit;

namespace RemoteDesktopManager.Tests
{
    public class CountryManagerTests
    {
        [Fact]
        public void LooksUpCodesAndNamesIgnoringCaseAfterThePlaceholder()
        {
            Assert.Equal("Germany", CountryManager.GetCountryName("de"));
            Assert.Equal("DE", CountryManager.GetCountryCode("GERMANY"));
            // Index 0 is a placeholder entry with an empty code. Unknown, empty or null lookups
            // give "" rather than null or an exception.
            Assert.Equal("", CountryManager.Countries[0].CountryCode);
            Assert.Equal("Select a country", CountryManager.Countries[0].CountryName);
            Assert.Equal(247, CountryManager.Countries.Count);
            Assert.Equal("", CountryManager.GetCountryName("XX"));
            Assert.Equal("", CountryManager.GetCountryCode("Atlantis"));
            Assert.Equal("", CountryManager.GetCountryName(""));
            Assert.Equal("", CountryManager.GetCountryCode(null));
        }
    }
}
