/*
 * Checks that game entities come back unchanged after being written as boxes and read again.
 * RoundTrip writes a Box to a MemoryStream and reads a new Box from it, so the sheet and
 * description tests compare values that went through the written form, not the objects held in
 * memory. The user test goes through storage instead: it saves, then relies on a fresh User
 * reading back what was stored. The trial test builds a smaller box out of the full one, loads it
 * as a trial and then checks that Reload fills in the rest.
 */
using System;
using System.IO;
using System.Linq;
using DalviLia.Framework.IO;
using PrinoZa.Entities;
using PrinoZa.Save;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// What the game writes as boxes comes back the same.
    /// </summary>
    public class BoxRoundTripTests
    {
        private static Box RoundTrip(Box box)
        {
            using (var stream = new MemoryStream())
            {
                box.WriteBox(stream);
                // WriteBox leaves the stream at its end; without rewinding, ReadBox would start
                // reading where there is nothing left.
                stream.Seek(0, SeekOrigin.Begin);
                return Box.ReadBox(stream);
            }
        }

        [Fact]
        public void UserIsSavedAndLoaded()
        {
            // Storage is emptied first, so the new User below can only read what this test saves.
            TestEnvironment.ClearStorage();
            var user = new User();
            user.Name = "Tester";
            user.Created = true;
            user.PlayTutorialCompleted = true;
            user.MessageReadTime = new DateTime(2020, 5, 6, 7, 8, 9);
            user.FacebookConnected = true;
            user.Save();

            // Nothing is copied over; the assertions pass only if constructing a User reads back
            // the saved one, including its Id.
            var loaded = new User();

            Assert.Equal(user.Id, loaded.Id);
            Assert.Equal("Tester", loaded.Name);
            Assert.True(loaded.Created);
            Assert.True(loaded.PlayTutorialCompleted);
            // GameRated is never set, so this checks that an unset flag loads as false.
            Assert.False(loaded.GameRated);
            Assert.Equal(user.MessageReadTime, loaded.MessageReadTime);
            Assert.True(loaded.FacebookConnected);
        }

        [Fact]
        public void SheetKeepsItsNotes()
        {
            var sheet = new Sheet();
            var guitar = new Note(sheet, NoteType.Guitar, true);
            // Control points at 1.5 s with pitch 2 and 2.5 s with pitch -3; the note's third
            // constructor argument is true, which is what the StarScore assertion below expects.
            guitar.Points.Add(new Point(guitar, true, TimeSpan.FromSeconds(1.5), 2));
            guitar.Points.Add(new Point(guitar, true, TimeSpan.FromSeconds(2.5), -3));
            sheet.Notes.Add(guitar);
            // A second note, of drum type, built with the constructor that takes a play position
            // and a value.
            sheet.Notes.Add(new Note(sheet, NoteType.Drum, false, TimeSpan.FromSeconds(4), 1));

            // Loaded with false, against the true of the trial load below.
            Sheet loaded = Sheet.Load(RoundTrip(sheet.Save()), false);

            Assert.Equal(2, loaded.Notes.Count);
            Note first = loaded.Notes[0];
            Assert.Equal(NoteType.Guitar, first.Type);
            Assert.True(first.StarScore);
            // Only control points are compared, as a note can also hold generated points between
            // them.
            Assert.Equal(new[] { 1.5, 2.5 }, first.Points.Where(p => p.ControlPoint).Select(p => p.PlayPosition.TotalSeconds));
            Assert.Equal(new[] { 2f, -3f }, first.Points.Where(p => p.ControlPoint).Select(p => p.Pitch));
            Assert.Equal(NoteType.Drum, loaded.Notes[1].Type);
            // Loading a sheet leaves nothing to undo.
            Assert.False(loaded.Log.UndoAvailabe);
        }

        [Fact]
        public void TrialSheetIsCompletedByTheFullOne()
        {
            var full = new Sheet();
            // Four notes, at 10, 50, 70 and 90 s.
            foreach (double seconds in new[] { 10.0, 50.0, 70.0, 90.0 })
            {
                full.Notes.Add(new Note(full, NoteType.Guitar, false, TimeSpan.FromSeconds(seconds), 0));
            }
            Box fullBox = RoundTrip(full.Save());
            // the server's trial holds the notes of the first minute
            var trialBox = new SheetBox();
            // Keeps the notes whose first play position is before Sheet.TrialDuration; the count
            // asserted below is 2, the notes at 10 and 50 s.
            foreach (NoteBox note in fullBox.SelectBoxes("note").Cast<NoteBox>().Where(n => n.PlayPositions[0] < Sheet.TrialDuration))
            {
                trialBox.SubBoxes.Add(note);
            }

            Sheet sheet = Sheet.Load(RoundTrip(trialBox), true);
            Assert.True(sheet.IsTrial);
            Assert.Equal(2, sheet.Notes.Count);

            // Reloading with the full box ends the trial and brings in the notes at 70 and 90 s,
            // kept in play order.
            sheet.Reload(fullBox);

            Assert.False(sheet.IsTrial);
            Assert.Equal(new[] { 10.0, 50.0, 70.0, 90.0 }, sheet.Notes.Select(n => n.PlayPosition.TotalSeconds));
        }

        [Fact]
        public void SheetDescriptionKeepsItsSongAndMatches()
        {
            var song = new SongBase(Guid.NewGuid(), "Artist", "Title", "Album", TimeSpan.FromSeconds(200));
            Guid match = Guid.NewGuid();
            // MatchingSongs maps another song's id to a match score, here 0.75.
            song.MatchingSongs[match] = 0.75f;
            var description = new SheetDescription(song, TimeSpan.FromMilliseconds(120), "Author")
            {
                PlayCount = 7,
                Rating = 4.5f,
                RatingCount = 12,
                Uploaded = true,
                LastPlayed = new DateTime(2021, 1, 2, 3, 4, 5)
            };

            SheetDescription loaded = SheetDescription.Load(RoundTrip(description.Save()));

            Assert.Equal(description.Id, loaded.Id);
            Assert.Equal("Author", loaded.AuthorName);
            Assert.Equal(TimeSpan.FromMilliseconds(120), loaded.Delay);
            Assert.Equal(7, loaded.PlayCount);
            Assert.Equal(4.5f, loaded.Rating);
            Assert.Equal(12, loaded.RatingCount);
            Assert.True(loaded.Uploaded);
            // Compared with the description's own value, so the check holds whatever precision the
            // stored date keeps.
            Assert.Equal(description.LastPlayed, loaded.LastPlayed);
            Assert.Equal(song.Id, loaded.SongBase.Id);
            Assert.Equal("Artist", loaded.SongBase.Artist);
            Assert.Equal("Title", loaded.SongBase.Title);
            Assert.Equal(TimeSpan.FromSeconds(200), loaded.SongBase.Duration);
            Assert.Equal(0.75f, loaded.SongBase.MatchingSongs[match]);
        }
    }
}
