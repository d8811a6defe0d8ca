/*
 * Calls ApiClient directly against a backend started for the test on a loopback port. Each call
 * checks how an error response becomes a typed exception, with its messages and per-field errors.
 */
using Backend;
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace BelroVio.Tests
{
    /// <summary>
    /// The SDK's own clients against the backend stand-in.
    /// </summary>
    public class SdkTests
    {
        /// <summary>
        /// The minimal store passed to module calls; only its id and application id are set.
        /// </summary>
        private static readonly Store Store = new Store { Id = "1", ApplicationId = Constants.AppId };

        private static BackendHost Start()
        {
            // Port 0 lets the system pick a free port, and the client is pointed at the host and
            // port the backend reports.
            var host = BackendServer.Start("http://127.0.0.1:0");
            ApiClient.Initialize("http://" + host.HostAndPort + "/api");
            // Clearing the token keeps the bookings call unauthenticated, which the
            // UnauthorizedException check depends on.
            ApiClient.RemoveToken();
            return host;
        }

        [Fact]
        public async Task ErrorsMapToTheirExceptionsWithMessagesAndFieldErrors()
        {
            using (Start())
            {
                var unauthorized = await Assert.ThrowsAsync<UnauthorizedException>(() => ApiClient.Modules.Bookings.GetBookingsAsync(Store));
                Assert.Equal("Non autenticato: effettua l'accesso\n", unauthorized.GetMessages());

                // Sign-up with an email already in use, a too-short password and only a first name
                // must report errors on email, password and last_name, but none on first_name.
                var invalid = await Assert.ThrowsAsync<UnprocessableException>(() => ApiClient.User.SignUpAsync(Constants.AppId, "mario.rossi@example.com", "short", null, new UserProfile { FirstName = "Anna" }, new List<Privacy>()));
                Assert.Equal("The given data was invalid.", invalid.Message);
                Assert.Equal("L'indirizzo email è già stato utilizzato.\n", invalid.GetErrors("email"));
                Assert.Equal("La password deve contenere almeno 8 caratteri.\n", invalid.GetErrors("password"));
                Assert.True(invalid.HasError("last_name"));
                Assert.False(invalid.HasError("first_name"));

                var notFound = await Assert.ThrowsAsync<NotFoundException>(() => ApiClient.Modules.Promotions.GetPromotionAsync(Store, "999"));
                Assert.Equal("Promozione non trovata\n", notFound.GetMessages());
            }
        }
    }
}
