/*
 * Tests that the service checks the authorization token before each job: which tokens get which
 * status, that one thread's decrypted token is kept apart from another's, and that every job
 * refuses a bad token.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System.Threading;

    using Fenvato.SpanishResidenceValidation.Helpers;
    using Fenvato.SpanishResidenceValidation.Models;

    using Xunit;

    /// <summary>
    /// The authorization token check that comes before every job.
    /// </summary>
    public class AuthorizationTests : ServiceTest
    {
        /// <summary>
        /// Tokens that parse but name another service, lack the Pcc element, or are not XML get
        /// 501; truncated XML and the empty string get 502 instead.
        /// </summary>
        [Theory]
        [InlineData("<Token Service=\"other_service\"><ClientId>AGENCY01</ClientId><Pcc>7A2B</Pcc></Token>", "501", "INVALID AUTHORIZATION TOKEN")]
        [InlineData("<Token Service=\"residence_validation\"><ClientId>AGENCY01</ClientId></Token>", "501", "INVALID AUTHORIZATION TOKEN")]
        [InlineData("not a token", "501", "INVALID AUTHORIZATION TOKEN")]
        [InlineData("<Token Service=\"residence_validation\"><ClientId>AGENCY01", "502", "ERROR DECRYPTING AUTHORIZATION TOKEN")]
        [InlineData("", "502", "ERROR DECRYPTING AUTHORIZATION TOKEN")]
        public void RefusedTokenGetsItsAuthError(string token, string statusCode, string statusDescription)
        {
            // The request carries only the token, so the status can come only from the token
            // check.
            var response = Service.DoTicketing(new TicketingRequestCompositeType { AuthorizationToken = token });

            Assert.Equal(statusCode, response.StatusCode);
            Assert.Equal(statusDescription, response.StatusDescription);
        }

        [Fact]
        public void TokenReadForAnotherRequestMeanwhileLeavesThisRequestsToken()
        {
            // The token is read on this thread first, then another thread reads a token for
            // AGENCY02.
            Assert.True(AuthorizationHelper.AuthorizationTokenValidation(Token, "residence_validation"));

            var other = new Thread(() => AuthorizationHelper.AuthorizationTokenValidation(Token.Replace("AGENCY01", "AGENCY02"), "residence_validation"));
            other.Start();
            other.Join();

            // The test expects the decrypted token seen here to stay AGENCY01, so a read on one
            // thread must not overwrite what another thread sees.
            Assert.Equal("AGENCY01", AuthorizationHelper.DecryptedToken.ClientId);
        }

        [Fact]
        public void EveryJobChecksTheToken()
        {
            // The token names another service, the case that gets 501 above.
            const string Refused = "<Token Service=\"other_service\"><ClientId>AGENCY01</ClientId><Pcc>7A2B</Pcc></Token>";

            // Voiding, refund, check-in information and fare construction each return 501 on a bad
            // token, just like ticketing.
            Assert.Equal("501", Service.DoTicketVoiding(new VoidingRequestCompositeType { AuthorizationToken = Refused }).StatusCode);
            Assert.Equal("501", Service.DoRefund(new RefundRequest { AuthorizationToken = Refused }).StatusCode);
            Assert.Equal("501", Service.RetrieveSsrCkinInformation(new SsrCkinInformationRequest { AuthorizationToken = Refused }).StatusCode);
            Assert.Equal("501", Service.ModifyFareConstruction(new ModifyFareConstructionRequest { AuthorizationToken = Refused }).StatusCode);
        }
    }
}
