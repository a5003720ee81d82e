/*
 * Checks that HelperMethods.CommandLineToArgs splits at unquoted spaces and strips the quotes.
 */
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class HelperMethodsTests
    {
        [Fact]
        public void CommandLineToArgsSplitsAtSpacesOutsideQuotesOnly()
        {
            Assert.Equal(new[] { "C:\\Program Files\\tool.exe", "-v", "a b" },
                HelperMethods.CommandLineToArgs("\"C:\\Program Files\\tool.exe\" -v \"a b\""));
        }
    }
}
