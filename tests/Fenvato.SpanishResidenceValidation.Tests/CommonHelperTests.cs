/*
 * Tests the two hash code rules: padding to 32 characters and telling whether a query was made.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using Fenvato.SpanishResidenceValidation.Helpers;

    using Xunit;

    /// <summary>
    /// The hash code rules that the jobs rest on.
    /// </summary>
    public class CommonHelperTests
    {
        /// <summary>
        /// Null and empty become 32 zeros, a short code is padded on the right with zeros, and a
        /// code longer than 32 is kept whole.
        /// </summary>
        [Theory]
        [InlineData(null, "00000000000000000000000000000000")]
        [InlineData("", "00000000000000000000000000000000")]
        [InlineData("ABC", "ABC00000000000000000000000000000")]
        [InlineData("MFOM0123456789012345678901234567890", "MFOM0123456789012345678901234567890")]
        public void BuildHashcodePadsShortHashCodesTo32(string hashCode, string expected)
        {
            Assert.Equal(expected, CommonHelper.BuildHashcode(hashCode));
        }

        /// <summary>
        /// Only "000" and the 32-zero code count as not queried; "0000" already counts as queried.
        /// </summary>
        [Theory]
        [InlineData("000", false)]
        [InlineData("00000000000000000000000000000000", false)]
        [InlineData("0000", true)]
        [InlineData("A1B2C3D4E5F6A7B8C9D0E1F2A3B4C5D6", true)]
        public void HasBeenQueriedTheRequestIsFalseOnlyForTheUnqueriedHashCodes(string hashCode, bool expected)
        {
            Assert.Equal(expected, CommonHelper.HasBeenQueriedTheRequest(hashCode));
        }
    }
}
