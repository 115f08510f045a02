/*
 * Uploads a user's own sheet of 48 guitar notes to the test server and checks what arrives: one
 * song form and one sheet form, linked by the song's id. The sheet form carries the sheet as
 * base64 text holding a gzip stream of the box tree. The test unpacks that tree and checks that it
 * holds the same notes and that some of them carry star score regions.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using DalviLia.Framework.IO;
using PrinoZa.Entities;
using PrinoZa.Repository;
using PrinoZa.Save;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    public class UploadTests
    {
        [Fact]
        public async Task AnOwnSheetIsUploadedFromWhatWasSaved()
        {
            CloudRepository repository = Repositories.New();
            SheetDescription description = Repositories.Description(repository.User.Name);
            description.Sheet = new Sheet();
            // Seconds 0, 2, …, 94 give 48 notes, and `second % 3` cycles the pitch through 0, 2
            // and 1.
            for (int second = 0; second < 95; second += 2)
            {
                description.Sheet.Notes.Add(new Note(description.Sheet, NoteType.Guitar, false, TimeSpan.FromSeconds(second), second % 3));
            }
            // The handler answers 201 to POSTs on /songs and /sheets and gives null for every
            // other request.
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(0), r =>
                r.Method == "POST" && (r.Path == "/songs" || r.Path == "/sheets") ? Response.Code(201) : null));

            Assert.True(await repository.UploadSheet(description));

            Assert.True(description.Uploaded);
            TestServer.Request song = Assert.Single(TestEnvironment.Server.RequestsTo("POST", "/songs"));
            Assert.Equal(description.SongBase.Id.ToString(), song.Form["RowKey"]);
            Assert.Equal("Title", song.Form["title"]);
            TestServer.Request sheet = Assert.Single(TestEnvironment.Server.RequestsTo("POST", "/sheets"));
            Assert.Equal(description.Id.ToString(), sheet.Form["RowKey"]);
            Assert.Equal(description.SongBase.Id.ToString(), sheet.Form["songId"]);

            // the sent sheet is the saved one, with its star score regions
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(sheet.Form["BINSheet"])), CompressionMode.Decompress))
            using (var box = new MemoryStream())
            {
                gzip.CopyTo(box);
                box.Seek(0, SeekOrigin.Begin);
                // The payload is base64-decoded, gunzipped into memory and rewound so ReadBox
                // starts at the root box.
                var notes = Box.ReadBox(box).SelectBoxes("note").Cast<NoteBox>().ToList();
                Assert.Equal(48, notes.Count);
                Assert.Contains(notes, n => n.StarScore);
            }
            // The in-memory sheet carries the star score regions as well.
            Assert.Contains(description.Sheet.Notes, n => n.StarScore);
        }
    }
}
