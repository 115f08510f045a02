/*
 * Checks sheet upload, listing, download and rating between two devices on the shared test server.
 * One device uploads a NewSheet, and another lists it for a local song matched to it. That device
 * then downloads the trial at no cost and the whole sheet for coins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using Xunit;

namespace PrinoZa.Server.Tests
{
    public class SheetTests
    {
        /// <summary>A new song with a sheet of one drum note every 10 s from 5 s.</summary>
        static SheetDescription NewSheet(int seconds)
        {
            // A random title suffix keeps each new song apart from those of earlier tests.
            var song = new SongBase(Guid.NewGuid(), "Test Artist", "Test Song " + Guid.NewGuid().ToString("N").Substring(0, 6), "Test Album", TimeSpan.FromSeconds(seconds));
            var description = new SheetDescription(song);
            var sheet = new Sheet();
            // For 125 s this gives notes at 5, 15, … 115 s: 12 notes.
            for (int s = 5; s < seconds; s += 10)
                sheet.Notes.Add(new Note(sheet, NoteType.Drum, false, TimeSpan.FromSeconds(s), 1));
            description.Sheet = sheet;
            return description;
        }

        [Fact]
        public async Task UploadedSheetIsListedForItsSongAndDownloadedAsTrialAndWhole()
        {
            // The other device reads the local sheets before the upload (the tests share one
            // storage folder, a real second device would not have the author's files).
            var player = await Device.CheckedIn();
            await player.Repository.SheetRepository.AssertLoaded();

            var author = await Device.CheckedIn();
            var uploaded = NewSheet(125);
            Assert.True(await author.Repository.UploadSheet(uploaded));
            Assert.True(uploaded.Uploaded);
            Assert.Equal(author.User.Name, uploaded.AuthorName);

            var song = new SongDescription(uploaded.SongBase.Artist, uploaded.SongBase.Title, uploaded.SongBase.Album, uploaded.SongBase.Duration, "asset");
            // Matching the local song to the uploaded song's id is what makes the server list its
            // sheets.
            song.MatchingSongs[uploaded.SongBase.Id] = 1f;
            var listed = new List<SheetDescription>();
            // Local results are ignored. Remote results are collected, and exactly one sheet must
            // come back.
            Assert.True(await player.Repository.GetSheetDescriptions(song, Guid.NewGuid(), true, (id, local) => { }, (id, remote) => listed.AddRange(remote)));
            var description = Assert.Single(listed);
            Assert.Equal(uploaded.Id, description.Id);
            Assert.Equal(author.User.Name, description.AuthorName);
            Assert.Equal(uploaded.SongBase.Title, description.SongBase.Title);

            Assert.True(await player.Repository.GetRemoteSheet(description, true, false));
            Assert.True(description.Sheet.IsTrial);
            // The trial keeps only the notes before TrialDuration. The test expects six of them,
            // at 5 to 55 s.
            Assert.Equal(6, description.Sheet.Notes.Count);
            Assert.All(description.Sheet.Notes, note => Assert.True(note.PlayPosition < Sheet.TrialDuration));
            // The trial costs nothing, so the user still has 30 coins.
            Assert.Equal(30, player.OnServer.Coins);

            Assert.True(await player.Repository.GetRemoteSheet(description, false, false));
            Assert.False(description.Sheet.IsTrial);
            Assert.Equal(12, description.Sheet.Notes.Count);
            // The whole sheet takes the coins from 30 to 20, both locally and on the server, and
            // the sheet is then listed as owned.
            Assert.Equal(20, player.Repository.Monetization.Coins);
            Assert.Equal(20, player.OnServer.Coins);
            Assert.Contains(uploaded.Id, player.OnServer.Sheets);
        }

        [Fact]
        public async Task RatingASheetBringsBackTheNewAverage()
        {
            var device = await Device.CheckedIn();
            var sheet = await device.Repository.CloudInterface.GetSheetAsync(StandIn.TeamSheet2);
            int count = sheet.RatingCount;

            Assert.True(await device.Repository.RateSheet(sheet, 1));

            Assert.Equal(count + 1, sheet.RatingCount);
            var again = await device.Repository.CloudInterface.GetSheetAsync(StandIn.TeamSheet2);
            // The sheet updated by RateSheet must agree with a fresh read from the server.
            Assert.Equal(again.Rating, sheet.Rating);
            Assert.Equal(again.RatingCount, sheet.RatingCount);
        }
    }
}
