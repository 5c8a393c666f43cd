/*
 * Checks the country list built by CountryPrefixControl.CountryPrefixList: sample countries are
 * looked up by exact display name and their calling codes compared, then every prefix and ISO code
 * in the whole list is checked for format and uniqueness.
 */
using System.Linq;
using WelbeTix.Controls;
using Xunit;

namespace WelbeTix.Tests
{
    public class CountryPrefixTests
    {
        [Fact]
        public void CountryPrefixes_GiveTheRightCallingCodes()
        {
            var countries = new CountryPrefixControl.CountryPrefixList().Countries;
            // Single throws when a name is missing or appears twice, so each lookup below also
            // asserts the name occurs exactly once.
            string Prefix(string name) => countries.Single(c => c.Name == name).Prefix;

            Assert.Equal("+46", Prefix("Sweden"));
            Assert.Equal("+975", Prefix("Bhutan"));
            Assert.Equal("+371", Prefix("Latvia"));
            Assert.Equal("+500", Prefix("South Georgia and the South Sandwich Islands"));
            Assert.Equal("+31", Prefix("Netherlands"));
            Assert.Equal("+264", Prefix("Namibia"));
            Assert.Equal("+596", Prefix("Martinique"));
            Assert.Equal("+211", Prefix("South Sudan"));
            Assert.Equal("+1284", Prefix("Virgin Islands (British)"));
            // Prefixes must be a plus sign and digits only, so "+1284" can't be stored as "+1 284"
            // or "+1-284".
            Assert.All(countries, c => Assert.Matches(@"^\+\d+$", c.Prefix));
            // The ISO codes are unique exactly when removing duplicates leaves the count
            // unchanged.
            Assert.Equal(countries.Count, countries.Select(c => c.IsoCode).Distinct().Count());
        }
    }
}
