/*
 * Checks account set-up against the shared test server. CheckIn creates the user with 30 starting
 * coins, and one login token first links the account, then is offered on a second device, then
 * moves there when forced. OnServer reads the server's record of a device's user.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace PrinoZa.Server.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task CheckInCreatesTheUserWithTheStartingCoins()
        {
            var device = new Device();

            Assert.True(await device.Repository.CheckIn());

            Assert.True(device.User.Created);
            Assert.True(device.Repository.Monetization.CheckedIn);
            Assert.Equal(30, device.Repository.Monetization.Coins);
            Assert.Equal(20, device.Repository.Monetization.Settings.PremiumSheetCost);
            Assert.Equal(30, device.OnServer.Coins);
            Assert.Equal(device.OnServer.Name, device.User.Name);
        }

        [Fact]
        public async Task FacebookLoginLinksTheUserAndOffersItOnAnotherDevice()
        {
            // A new token for each run keeps the test from meeting an account that another test
            // linked.
            string token = "token-" + Guid.NewGuid().ToString("N");
            var first = await Device.CheckedIn();
            var linked = await first.Repository.FacebookLogin(token, false);
            Assert.Equal(first.User.Id, linked.UserId);

            var second = await Device.CheckedIn();
            var offered = await second.Repository.FacebookLogin(token, false);
            // Without forcing, the second device is only offered the first user's account, with
            // its name and 30 coins.
            Assert.Equal(first.User.Id, offered.UserId);
            Assert.Equal(first.User.Name, offered.Nickname);
            Assert.Equal(30, offered.Coins);

            // Forced, the account moves to the second device's user.
            var moved = await second.Repository.FacebookLogin(token, true);
            Assert.Equal(second.User.Id, moved.UserId);
            Assert.True(await second.Repository.CheckIn());
            Assert.True(second.User.FacebookConnected);
        }
    }
}
