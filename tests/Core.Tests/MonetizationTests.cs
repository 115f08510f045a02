/*
 * Exercises sheet prices, purchases and bonuses of a repository against the local listener. The
 * check-in reply sets coins and owned products, and the purchase settings come from
 * Repositories.SettingsJson. The coin figures below follow from those settings: a normal sheet
 * costs 10, a premium sheet 20, the daily bonus pays 5, the social bonus 25 and an accepted
 * referral gives the invited player 7. Each server test calls Reset with its own handler, which
 * clears requests recorded earlier; routes the handler leaves out get 404.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Repository;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    public class MonetizationTests
    {
        [Fact]
        public void SheetPriceFollowsTheRules()
        {
            CloudRepository repository = Repositories.New();
            Monetization monetization = repository.Monetization;

            // Another author's sheet costs the normal 10, and the author string on the next line
            // gets the premium 20. The player's own sheet, a sheet marked Free and a sheet already
            // in BoughtSheets all cost 0.
            Assert.Equal(10, monetization.GetSheetPrice(Repositories.Description("Someone")));
            Assert.Equal(20, monetization.GetSheetPrice(Repositories.Description("PrinoZa Team")));
            Assert.Equal(0, monetization.GetSheetPrice(Repositories.Description(repository.User.Name)));
            SheetDescription free = Repositories.Description("PrinoZa Team");
            free.Free = true;
            Assert.Equal(0, monetization.GetSheetPrice(free));
            SheetDescription bought = Repositories.Description("Someone");
            monetization.BoughtSheets.Add(bought.Id);
            Assert.Equal(0, monetization.GetSheetPrice(bought));
        }

        [Fact]
        public async Task BuyingASheetPaysAndKeepsIt()
        {
            var finished = new List<string>();
            CloudRepository repository = Repositories.New(finished);
            SheetDescription sheet = Repositories.Description("Someone");
            byte[] bytes = Repositories.GzippedSheet(5, 70);
            // Check-in grants 30 coins, and the raw sheet route answers a gzipped sheet with two
            // notes at 5 s and 70 s.
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(30), r =>
                r.Path == "/sheets/" + sheet.Id + "/binsheetraw" ? new Response { Body = bytes, ContentType = "application/octet-stream" } : null));

            Assert.True(await repository.GetRemoteSheet(sheet, false, true));

            // Buying the 10-coin sheet leaves 30 - 10 = 20 coins. It also records the id as
            // bought, decodes both notes, marks the sheet Local and writes its file. The last
            // finished message is null.
            Assert.Equal(20, repository.Monetization.Coins);
            Assert.Contains(sheet.Id, repository.Monetization.BoughtSheets);
            Assert.Equal(0, repository.Monetization.GetSheetPrice(sheet));
            Assert.Equal(2, sheet.Sheet.Notes.Count);
            Assert.Equal(SheetType.Local, sheet.SheetType);
            Assert.True(File.Exists(Path.Combine(TestEnvironment.StorageFolder, sheet.Id + ".sheet")));
            Assert.Null(finished[finished.Count - 1]);

            // the bought sheet is found on the device next time
            SheetDescription again = SheetDescription.Load(sheet.Save());
            again.SheetType = SheetType.Local;
            Assert.True(await repository.SheetRepository.AssertSheetLoaded(again));
            Assert.Equal(2, again.Sheet.Notes.Count);
            Assert.Single(TestEnvironment.Server.RequestsTo("GET", "/sheets/" + sheet.Id + "/binsheetraw"));
        }

        [Fact]
        public async Task WithoutEnoughCoinsNothingIsBought()
        {
            var finished = new List<string>();
            CloudRepository repository = Repositories.New(finished);
            SheetDescription sheet = Repositories.Description("Someone");
            // With only 3 coins the 10-coin sheet cannot be bought, and the raw route answers 400.
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(3), r =>
                r.Path == "/sheets/" + sheet.Id + "/binsheetraw" ? Response.Code(400) : null));

            Assert.False(await repository.GetRemoteSheet(sheet, false, true));

            // The failure reaches the finished callback as a text message. Nothing is recorded as
            // bought and no sheet is attached.
            Assert.Contains("You don't have enough coins", finished);
            Assert.DoesNotContain(sheet.Id, repository.Monetization.BoughtSheets);
            Assert.Null(sheet.Sheet);
            // the coins are fetched again from the server
            await repository.CheckIn();
            Assert.Equal(3, repository.Monetization.Coins);
        }

        [Fact]
        public async Task DailyBonusIsPaidOncePerDayAndDoubledByTheDoubler()
        {
            CloudRepository repository = Repositories.New();
            // The check-in lists the doubler product, and the transactions route accepts with 200.
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(40, "doubler"), r =>
                r.Path == "/transactions" ? Response.Code(200) : null));
            Assert.True(await repository.CheckIn());
            Assert.True(repository.Monetization.DailyBonusReady);

            Assert.True(await repository.TryFulfillDailyBonus());

            // The daily bonus of 5 is doubled to 10 and added to 40, giving 50. DailyBonusReady
            // turns false, and the one transaction POST carries the daily product id with
            // transactionXML set to none.
            Assert.Equal(40 + 2 * 5, repository.Monetization.Coins);
            Assert.False(repository.Monetization.DailyBonusReady);
            TestServer.Request request = Assert.Single(TestEnvironment.Server.RequestsTo("POST", "/transactions"));
            Assert.Equal("dailylogin", request.Form["productId"]);
            Assert.Equal("none", request.Form["transactionXML"]);
        }

        [Fact]
        public async Task ARejectedBonusPaysNothing()
        {
            CloudRepository repository = Repositories.New();
            // Transactions are answered with 400, so both bonuses report false. Coins stay at the
            // check-in's 40 and the social product is not recorded.
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(40), r =>
                r.Path == "/transactions" ? Response.Code(400) : null));
            Assert.True(await repository.CheckIn());

            Assert.False(await repository.TryFulfillDailyBonus());
            Assert.False(await repository.TryFulfillSocialBonus("facebooklike"));

            Assert.Equal(40, repository.Monetization.Coins);
            Assert.False(repository.Monetization.IsProductPurchased("facebooklike"));
        }

        [Fact]
        public async Task SocialBonusIsPaidAndRemembered()
        {
            CloudRepository repository = Repositories.New();
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(40), r =>
                r.Path == "/transactions" ? Response.Code(201) : null));
            Assert.True(await repository.CheckIn());

            // A 201 reply pays the social bonus of 25, giving 40 + 25 = 65, and the product is
            // recorded as purchased.
            Assert.True(await repository.TryFulfillSocialBonus("facebooklike"));

            Assert.Equal(40 + 25, repository.Monetization.Coins);
            Assert.True(repository.Monetization.IsProductPurchased("facebooklike"));
        }

        [Fact]
        public async Task MonetizationIsSavedAndLoaded()
        {
            CloudRepository repository = Repositories.New();
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(77, "fanpack")));
            Assert.True(await repository.CheckIn());
            // A bonus time is set before Save so the reloaded copy can show that it survives.
            repository.Monetization.LastBonusTime = new DateTime(2022, 2, 3, 4, 5, 6);
            repository.Monetization.Save();

            // A new Monetization on the same repository is expected to read the values saved to
            // storage.
            var loaded = new Monetization(repository);

            Assert.Equal(77, loaded.Coins);
            Assert.Equal(new DateTime(2022, 2, 3, 4, 5, 6), loaded.LastBonusTime);
            Assert.Equal("MYCODE", loaded.ReferralCode);
            // The values 5 and 7 come from the purchase settings reply, while the referral code
            // and the product come from check-in.
            Assert.Equal(5, loaded.Settings.DailyBonus);
            Assert.Equal(7, loaded.Settings.ReferralInvitedBonus);
            Assert.True(loaded.IsProductPurchased("fanpack"));
        }

        [Fact]
        public async Task AReferralCodeRewardsTheInvited()
        {
            CloudRepository repository = Repositories.New();
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(10), r =>
                r.Path == "/referral/FRIEND" ? Response.Code(200) : r.Path == "/referral/NOBODY" ? Response.Code(404) : null));

            // An accepted code pays the invited bonus of 7 on top of 10 and sets Referred. The 404
            // for an unknown code surfaces as ArgumentException.
            Assert.True(await repository.EnterReferralCode("FRIEND"));
            Assert.True(repository.Monetization.Referred);
            Assert.Equal(10 + 7, repository.Monetization.Coins);

            await Assert.ThrowsAsync<ArgumentException>(() => repository.EnterReferralCode("NOBODY"));
            // one's own code is refused without asking the server
            await Assert.ThrowsAsync<ArgumentException>(() => repository.EnterReferralCode("mycode"));
            Assert.Empty(TestEnvironment.Server.RequestsTo("POST", "/referral/mycode"));
        }
    }
}
