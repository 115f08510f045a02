using System;
using System.Threading.Tasks;
using PrinoZa.WebServices;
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
        public async Task AnOutdatedClientIsToldToUpdate()
        {
            var device = new Device();
            bool raised = false;
            device.Repository.CloudInterface.UpdateRequired += (sender, args) => raised = true;
            device.Repository.CloudInterface.ApiVersion = "4.0";

            Assert.False(await device.Repository.CheckIn());

            Assert.True(raised);
            Assert.False(device.Repository.CloudInterface.UpToDate);
        }

        [Fact]
        public async Task ChangeNameRefusesATakenName()
        {
            var first = await Device.CheckedIn();
            string name = "Tester" + new Random().Next(10000000, 99999999);

            await first.Repository.ChangeName(name);

            Assert.Equal(name, first.User.Name);
            Assert.Equal(name, first.OnServer.Name);

            var second = await Device.CheckedIn();
            await Assert.ThrowsAsync<UsernameTakenException>(() => second.Repository.ChangeName(name.ToUpperInvariant()));
            Assert.NotEqual(name.ToUpperInvariant(), second.User.Name);
        }

        [Fact]
        public async Task DailyBonusIsGivenOnceADay()
        {
            var device = await Device.CheckedIn();

            Assert.True(await device.Repository.TryFulfillDailyBonus());
            Assert.Equal(55, device.Repository.Monetization.Coins);
            Assert.Equal(55, device.OnServer.Coins);

            Assert.False(await device.Repository.TryFulfillDailyBonus());
            Assert.Equal(55, device.OnServer.Coins);

            StandIn.Server.Clock = () => DateTime.UtcNow.AddDays(1);
            try
            {
                Assert.True(await device.Repository.TryFulfillDailyBonus());
                Assert.Equal(80, device.OnServer.Coins);
            }
            finally
            {
                StandIn.Server.Clock = () => DateTime.UtcNow;
            }
        }

        [Fact]
        public async Task ReferralCodeIsMadeOnceAndAnotherUsersCodeIsEnteredOnce()
        {
            var inviter = await Device.CheckedIn();
            Assert.True(await inviter.Repository.GetReferralCode());
            string code = inviter.Repository.Monetization.ReferralCode;
            Assert.False(string.IsNullOrEmpty(code));
            Assert.True(await inviter.Repository.GetReferralCode());
            Assert.Equal(code, inviter.Repository.Monetization.ReferralCode);

            // One's own code is caught before any request.
            await Assert.ThrowsAsync<ArgumentException>(() => inviter.Repository.EnterReferralCode(code.ToLowerInvariant()));

            var invited = await Device.CheckedIn();
            await Assert.ThrowsAsync<ArgumentException>(() => invited.Repository.EnterReferralCode("NOSUCH"));

            Assert.True(await invited.Repository.EnterReferralCode(code));
            Assert.True(invited.Repository.Monetization.Referred);
            Assert.Equal(40, invited.Repository.Monetization.Coins);
            Assert.Equal(40, invited.OnServer.Coins);
            Assert.Equal(40, inviter.OnServer.Coins);

            // A second code for the same user is refused (400: "You cannot use this referral code").
            await Assert.ThrowsAsync<ArgumentException>(() => invited.Repository.EnterReferralCode(code));
            Assert.Equal(40, invited.OnServer.Coins);
        }

        [Fact]
        public async Task FacebookLoginLinksTheUserAndOffersItOnAnotherDevice()
        {
            string token = "token-" + Guid.NewGuid().ToString("N");
            var first = await Device.CheckedIn();
            var linked = await first.Repository.FacebookLogin(token, false);
            Assert.Equal(first.User.Id, linked.UserId);

            var second = await Device.CheckedIn();
            var offered = await second.Repository.FacebookLogin(token, false);
            Assert.Equal(first.User.Id, offered.UserId);
            Assert.Equal(first.User.Name, offered.Nickname);
            Assert.Equal(30, offered.Coins);

            // Forced, the account moves to the second device's user.
            var moved = await second.Repository.FacebookLogin(token, true);
            Assert.Equal(second.User.Id, moved.UserId);
            Assert.True(await second.Repository.CheckIn());
            Assert.True(second.User.FacebookConnected);
        }

        [Fact]
        public async Task MessagesAreRead()
        {
            var device = new Device();

            var messages = await device.Repository.GetMessages();

            Assert.Contains(messages, message => message.Title == "Welcome" && message.ReadMoreLink != null);
        }
    }
}
