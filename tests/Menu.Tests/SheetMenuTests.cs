/*
 * Drives the menus of one shared fixture through the music picker, the sheet details screen, the
 * five leaderboards and the profile screen, and checks both the controllers and what the
 * in-process server recorded. Each step waits on a controller task, pumps frames until a screen
 * condition holds, or answers the open dialog through the fixture. Server state is read only under
 * its lock. Sheets, scores and users that one test adds stay in the shared menu and server for the
 * tests after it, and xUnit runs the tests of the Menu collection one after another.
 */
using System;
using System.Linq;
using PrinoZa.Entities;
using PrinoZa.Server;
using Xunit;

namespace Menu.Tests
{
    /// <summary>Music picker, sheet details, leaderboards and profile.</summary>
    [Collection("Menu")]
    public class SheetMenuTests
    {
        private readonly MenuFixture fixture;

        public SheetMenuTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        private SongDescription FirstLight()
        {
            // Waits up to 30 s for the featured list to load. Single then fails the test if no
            // featured song, or more than one, has the title.
            fixture.Wait(fixture.Menu.SongMenuController.AssertLoaded(true), 30000);
            return fixture.Menu.SongMenuController.FeaturedSongs.Single(s => s.Title == "First Light");
        }

        [Fact]
        public void MusicPickerGoesStraightOnWithOneMatchAndSearchesTheStoreWithNone()
        {
            var menu = fixture.Menu;
            var song = FirstLight();
            // MatchingSongs is keyed by song ids. Its keys are copied with ToList before the loop
            // below removes entries, because changing a dictionary while enumerating its keys
            // throws.
            var remote = fixture.Wait(menu.Repository.SongRepository.GetRemoteSong(song));
            // A song that matches one song on the phone (the stand-in's featured songs share
            // their artist, so each also half matches the other).
            foreach (var id in remote.MatchingSongs.Keys.ToList())
                if (id != song.Id)
                    remote.MatchingSongs.Remove(id);

            // The only song on the phone for the sheet: straight to the difficulty.
            fixture.Wait(menu.MusicPickerMenuController.PickSong(new SheetDescription(remote)));
            // The one local match must be the same instance as the featured song, not an equal
            // copy.
            Assert.Same(song, Assert.Single(menu.MusicPickerMenuController.LocalSongs).SongDescription);
            // RunUntil pumps frames until the condition holds. Only then has the picker moved on
            // to the difficulty screen.
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.DifficultyMenuScreen);
            Assert.Same(song, menu.DifficultyMenuController.SongDescription);

            // A sheet of a song the phone lacks: the picker searches the store.
            fixture.Wait(menu.ExploreMenuLatestController.AssertLoaded(true), 30000);
            // First takes the earliest of the sheets listed for that title, so a second sheet for
            // the same song does not fail the test.
            var sheet = menu.ExploreMenuLatestController.SheetDescriptions.First(s => s.SongBase.Title == "Lantern Walk");
            fixture.Wait(menu.MusicPickerMenuController.PickSong(sheet));
            // The picker must be current with no transition pending (Next is null) before its
            // lists are read.
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.MusicPickerMenuScreen && menu.MenuLayer.Next == null);
            var controller = menu.MusicPickerMenuController;
            // Store results arrive in the background, so frames are pumped for up to 15 s until at
            // least one is in.
            fixture.RunUntil(() => controller.StoreSongs.Count > 0, 15000);
            fixture.Settle();
            // Settling and 100 more ms of frames let the grid catch up with the loaded lists
            // before its rows are counted.
            fixture.RunFor(100);
            Assert.Empty(controller.LocalSongs);
            Assert.Equal("Lantern Walk", controller.StoreSongs[0].Title);
            Assert.Equal(LoadState.LoadedOnline, controller.LoadState);
            var sections = menu.MusicPickerMenuScreen.Grid.Sections;
            // The grid's second section has one row per store song.
            Assert.Equal(controller.StoreSongs.Count, sections[1].Count);

            // A store song opens the store's page.
            int started = fixture.Started().Count;
            // The count of started entries was taken before the selection, so the newest entry can
            // be told apart from earlier ones.
            controller.OnStoreSongSelected(controller.StoreSongs[0]);
            fixture.RunUntil(() => fixture.Started().Count > started);
            Assert.Equal(controller.StoreSongs[0].Link, fixture.Started().Last().Data.ToString());
        }

        [Fact]
        public void SheetDetailsUploadsAndDeletesAnOwnSheetAndOpensTheLeaderboard()
        {
            var menu = fixture.Menu;
            var song = FirstLight();
            var remote = fixture.Wait(menu.Repository.SongRepository.GetRemoteSong(song));
            // A complete sheet: from the start to the end of the 75 s song.
            var own = new SheetDescription(remote, TimeSpan.Zero, menu.User.Name) { Sheet = new Sheet() };
            // Fifteen drum notes 4.8 s apart from 2 s. The last one is at 2 + 4.8 × 14 = 69.2 s,
            // inside the 75 s song.
            for (int i = 0; i < 15; i++)
                own.Sheet.Notes.Add(new Note(own.Sheet, NoteType.Drum, false, TimeSpan.FromSeconds(2 + 4.8 * i), 0));
            // The sheet is saved locally before the details screen is shown with it.
            fixture.Wait(menu.Repository.SheetRepository.SaveSheet(own));

            var controller = menu.SheetDetailsMenuController;
            controller.SheetDescription = own;
            fixture.Show(menu.SheetDetailsMenuScreen);
            fixture.RunFor(100);
            // Sheet: play, edit, author; Manage: delete, upload.
            var sections = menu.SheetDetailsMenuScreen.Grid.Sections;
            Assert.Equal(new[] { 3, 2 }, sections.Select(s => s.Count));

            // The upload task finishes only after its question is answered, so Answer comes before
            // Wait. Answer(0) answers the open dialog with choice 0 and returns its text.
            var upload = controller.OnUploadSelected();
            Assert.Equal("Upload sheet?", fixture.Answer(0));
            fixture.Wait(upload, 30000);
            fixture.Settle();
            // The server's sheets are read under State.Lock, the lock that guards the server
            // state.
            lock (fixture.Server.State.Lock)
                Assert.True(fixture.Server.State.Sheets.ContainsKey(own.Id));

            // Editing the uploaded sheet makes a new sheet, which the editor opens; the uploaded
            // one stays as it was.
            var edit = controller.OnEditSelected();
            Assert.Equal("Edit sheet", fixture.Answer(0));
            fixture.Wait(edit, 30000);
            // After the edit, the controller holds the new copy rather than the uploaded sheet.
            var copy = controller.SheetDescription;
            Assert.NotEqual(own.Id, copy.Id);
            Assert.Same(copy, fixture.PrinoZa.Game.SheetDescription);
            Assert.True(own.Uploaded);
            Assert.False(copy.Uploaded);
            Assert.NotSame(own.Sheet, copy.Sheet);
            // The game is stopped and its layer hidden, and the menu layer is shown again, so the
            // rest of the test runs in the menu.
            fixture.PrinoZa.Game.Stop();
            fixture.PrinoZa.Game.Layer.Hide();
            menu.Layer.Show();
            fixture.RunFor(300);
            // A box may still be showing after the return to the menu. It is hidden before the
            // next question is asked.
            if (fixture.Box.Visible)
                fixture.Box.Hide();
            var local = fixture.Wait(menu.Repository.SheetRepository.GetLocalSheetDescriptions(song));
            Assert.True(local.ContainsKey(own.Id) && local.ContainsKey(copy.Id));
            // This uploads the copy, since the controller now holds it. The server check below
            // looks for copy.Id.
            upload = controller.OnUploadSelected();
            Assert.Equal("Upload sheet?", fixture.Answer(0));
            fixture.Wait(upload, 30000);
            fixture.Settle();
            lock (fixture.Server.State.Lock)
                Assert.True(fixture.Server.State.Sheets.ContainsKey(copy.Id));

            // Deletes the sheet the controller holds, which is the copy. The original stays in
            // local storage.
            var delete = controller.OnDeleteSelected();
            Assert.Equal("Delete sheet", fixture.Answer(0));
            fixture.Wait(delete);
            local = fixture.Wait(menu.Repository.SheetRepository.GetLocalSheetDescriptions(song));
            Assert.False(local.ContainsKey(copy.Id));
            // The original is removed by hand so that the test's sheets do not stay in the shared
            // local storage.
            fixture.Wait(menu.Repository.SheetRepository.RemoveLocalSheet(own));
            // Deleting clears the controller's sheet and leaves the details screen.
            Assert.Null(controller.SheetDescription);
            fixture.RunUntil(() => menu.MenuLayer.Current != menu.SheetDetailsMenuScreen && menu.MenuLayer.Next == null);

            // An uploaded sheet has a leaderboard.
            fixture.Wait(menu.ExploreMenuFeaturedController.AssertLoaded(true), 30000);
            // A featured sheet comes from the server, so it is an uploaded one.
            controller.SheetDescription = menu.ExploreMenuFeaturedController.SheetDescriptions[0];
            controller.OnLeaderboardSelected();
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.LeaderboardMenuScreen);
            Assert.Same(controller.SheetDescription, menu.LeaderboardMenuController.SheetDescription);
        }

        [Fact]
        public void TheFiveLeaderboardsListTheScoresOfTheirDifficulty()
        {
            var menu = fixture.Menu;
            fixture.Wait(menu.ExploreMenuMostPlayedController.AssertLoaded(true), 30000);
            var sheet = menu.ExploreMenuMostPlayedController.SheetDescriptions[0];
            lock (fixture.Server.State.Lock)
            {
                // The two seeded users get scores straight in the server state, under its lock,
                // before any leaderboard loads.
                var team = fixture.Server.State.GetOrCreateUser(Seed.TeamUserId);
                var author = fixture.Server.State.GetOrCreateUser(Seed.AuthorUserId);
                for (int difficulty = 0; difficulty < 5; difficulty++)
                {
                    // Difficulties 0 to 4 get team scores of 1000, 2000, 3000, 4000 and 5000. Only
                    // difficulty 4 also gets the author's 9999.
                    fixture.Server.State.AddScore(team, sheet.Id, difficulty, 1000 * (difficulty + 1));
                    if (difficulty == 4)
                        fixture.Server.State.AddScore(author, sheet.Id, difficulty, 9999);
                }
            }

            menu.LeaderboardMenuController.SheetDescription = sheet;
            fixture.Show(menu.LeaderboardMenuScreen);
            // The array order, Beginner to Expert, matches the difficulty index used when adding
            // the scores.
            var controllers = new[] { menu.LeaderboardBeginnerController, menu.LeaderboardEasyController, menu.LeaderboardMediumController, menu.LeaderboardHardController, menu.LeaderboardExpertController };
            foreach (var controller in controllers)
                fixture.Wait(controller.AssertLoaded(true), 30000);
            fixture.Settle();
            fixture.RunFor(100);

            for (int difficulty = 0; difficulty < 4; difficulty++)
            {
                // Difficulties 0 to 3 hold one entry, the team's. For example, difficulty 2 must
                // show 3000.
                var entry = Assert.Single(controllers[difficulty].LeaderboardEntries);
                Assert.Equal(1000 * (difficulty + 1), entry.Score);
                Assert.Equal(1, menu.LeaderboardMenuScreen.Grid.Sections[difficulty].Count);
            }
            // Expert lists the higher score first: the author's 9999 ahead of the team's 5000.
            Assert.Equal(new[] { 9999, 5000 }, controllers[4].LeaderboardEntries.Select(e => e.Score));
            Assert.Equal(new[] { "StandInAuthor", "PrinoZa Team" }, controllers[4].LeaderboardEntries.Select(e => e.UserName));
        }

        [Fact]
        public void FacebookLoginConnectsTheUser()
        {
            var menu = fixture.Menu;
            var controller = menu.ProfileMenuController;
            fixture.Show(menu.ProfileMenuScreen);
            fixture.Settle();
            // The user starts out unconnected, so the flag below can only have been set by this
            // login.
            Assert.False(controller.FacebookConnected);

            var login = controller.OnFacebookLoginSelected();
            Assert.Equal("Facebook connected", fixture.Answer(0));
            fixture.Wait(login);
            Assert.True(controller.FacebookConnected);
            // The connection must be stored on the server's record of the user as well as in the
            // controller.
            lock (fixture.Server.State.Lock)
                Assert.True(fixture.Server.State.Users[menu.User.Id].FacebookConnected);
        }
    }
}
