/*
 * Builds the repositories and server handlers the tests share. New clears storage and then opens a
 * repository. Open wraps a fresh User with callbacks that do nothing, except an optional list that
 * collects finished messages. Server returns a handler for user creation, check-in and purchase
 * settings that passes every other request on. CheckIn, GzippedSheet and Description make the
 * check-in reply, the raw sheet bytes and the sheet descriptions the tests feed through these.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using DalviLia.Framework.IO;
using PrinoZa.Entities;
using PrinoZa.Repository;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    /// <summary>
    /// A CloudRepository as the game makes it, on an empty storage, and the server's usual answers.
    /// </summary>
    static class Repositories
    {
        /// <summary>
        /// The purchase settings the handler returns. Tests derive their coin sums from these
        /// values, for example 10 for a normal sheet and 5 for the daily bonus.
        /// </summary>
        public const string SettingsJson =
            "{\"StartingCoins\":30,\"NormalSheetCost\":10,\"PremiumSheetCost\":20,\"FacebookBonus\":25,\"TwitterBonus\":15," +
            "\"DailyBonus\":5,\"ReferralCount\":5,\"ReferralInviterBonus\":3,\"ReferralInvitedBonus\":7}";

        public static CloudRepository New(List<string> finished = null, Album[] builtInAlbums = null)
        {
            TestEnvironment.ClearStorage();
            return Open(finished, builtInAlbums);
        }

        /// <summary>
        /// A repository on what the storage holds now (the game started again).
        /// </summary>
        public static CloudRepository Open(List<string> finished = null, Album[] builtInAlbums = null)
        {
            // The finished callback locks the list before adding, and a null list drops the
            // message. Built-in albums default to an empty array.
            return new CloudRepository(
                new User(),
                () => builtInAlbums ?? new Album[0],
                (message, progress, cancellable) => { },
                message => { if (finished != null) lock (finished) finished.Add(message); },
                () => { });
        }

        /// <summary>
        /// Answers user creation, purchase settings and check-in (with the given reply); any other
        /// request goes to more.
        /// </summary>
        public static Func<TestServer.Request, Response> Server(string checkInJson, Func<TestServer.Request, Response> more = null)
        {
            return request =>
            {
                // This check must come before the general /users/ POST, because a check-in path
                // also starts with /users/ and would otherwise get a bare 201.
                if (request.Method == "POST" && request.Path.StartsWith("/users/") && request.Path.EndsWith("/checkin"))
                    return Response.Json(checkInJson);
                if (request.Method == "POST" && request.Path.StartsWith("/users/"))
                    return Response.Code(201);
                if (request.Path == "/system/purchasesettings")
                    return Response.Json(SettingsJson);
                // If more is missing or returns null, the listener answers 404.
                return more != null ? more(request) : null;
            };
        }

        public static string CheckIn(int coins, params string[] products)
        {
            // Product ids are joined into a quoted JSON array, which is empty when none are given.
            // For example, CheckIn(40, "doubler") gives Products ["doubler"].
            return "{\"NickName\":\"Player\",\"Coins\":" + coins + ",\"Products\":[" + (products.Length > 0 ? "\"" + string.Join("\",\"", products) + "\"" : "") +
                   "],\"LastDailyBonusDate\":\"2020-01-01T00:00:00Z\",\"Sheets\":[],\"ReferralCode\":\"MYCODE\",\"Referred\":false,\"FacebookConnected\":false}";
        }

        /// <summary>
        /// A sheet as the server sends it: its box, gzipped.
        /// </summary>
        public static byte[] GzippedSheet(params double[] noteSeconds)
        {
            var sheet = new Sheet();
            foreach (double seconds in noteSeconds)
            {
                sheet.Notes.Add(new Note(sheet, NoteType.Guitar, false, TimeSpan.FromSeconds(seconds), 0));
            }

            using (var output = new MemoryStream())
            {
                // The true argument leaves output open, because the gzip stream writes its final
                // bytes only when disposed. ToArray therefore runs after the inner using blocks
                // end.
                using (var gzip = new GZipStream(output, CompressionLevel.Fastest, true))
                using (var box = new MemoryStream())
                {
                    sheet.Save().WriteBox(box);
                    // The box is rewound before copying, since writing it left the position at its
                    // end.
                    box.Seek(0, SeekOrigin.Begin);
                    box.CopyTo(gzip);
                }
                return output.ToArray();
            }
        }

        public static SheetDescription Description(string author)
        {
            // Each description gets a new Guid, so sheet ids and the server paths built from them
            // differ between calls.
            return new SheetDescription(new SongBase(Guid.NewGuid(), "Artist", "Title", "Album", TimeSpan.FromMinutes(3)), TimeSpan.Zero, author);
        }
    }
}
