/*
 * Backs the create menu with three lists: editor tutorials, the current user's own sheets and
 * selectable songs. Each list setter raises a change notification only when given a different list
 * reference. The constructor seeds one tutorial and two empty lists, then calls Invalidate on any
 * song or sheet repository change. Load fills the lists from the repository and reports the song
 * repository's online state. Selection handlers open the tutorial in a browser, hand a sheet to
 * the music picker, show sheet details, or start the editor on a song.
 */
using PrinoZa.Entities;
using PrinoZa.Tutorials;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers
{
    public class CreateMenuController : MenuController
    {
        private List<EditorTutorial> _tutorials;
        /// <summary>
        /// Because the setter compares references, mutating the current list in place raises no
        /// notification; assign a new list instead.
        /// </summary>
        public List<EditorTutorial> Tutorials { get { return _tutorials; } set { if (_tutorials != value) { _tutorials = value; OnPropertyChanged(); } } }

        private List<SheetDescription> _mySheets;
        public List<SheetDescription> MySheets { get { return _mySheets; } set { if (_mySheets != value) { _mySheets = value; OnPropertyChanged(); } } }

        private List<SongDescription> _songDescriptions;
        public List<SongDescription> SongDescriptions { get { return _songDescriptions; } set { if (_songDescriptions != value) { _songDescriptions = value; OnPropertyChanged(); } } }
        
        public CreateMenuController(Menu menu)
            : base(menu)
        {
            Tooltip = "Create sheets and share them!";
            this.Tutorials = new List<EditorTutorial>
            {
                new EditorTutorial("Video Tutorial", new Uri("http://tutorial.example"))
            };
            // Both lists are non-null from construction, before Load has run.
            MySheets = new List<SheetDescription>();
            SongDescriptions = new List<SongDescription>();
            // Any property change in either repository triggers Invalidate, whichever property it
            // was.
            Menu.Repository.SongRepository.PropertyChanged += (sender, args) => Invalidate();
            Menu.Repository.SheetRepository.PropertyChanged += (sender, args) => Invalidate();
        }

        protected override async Task<LoadState> Load(bool online)
        {
            // Albums are read only after this await, and the online flag is passed through
            // unchanged.
            await this.Menu.Repository.SongRepository.AssertLoaded(online: online);
            // A sheet is kept only when its author name exactly equals the current user's name
            // under ordinary string equality.
            this.MySheets = this.Menu.Repository.SheetRepository.SheetDescriptions.Where(sheet => sheet.AuthorName == this.Menu.Repository.User.Name).ToList();
            var songs = this.Menu.Repository.SongRepository.FeaturedAlbums.SelectMany(album => album.Songs).ToList();
            // Featured album songs come first. A song found in both a featured and a regular album
            // appears twice, because no duplicates are removed.
            songs.AddRange(this.Menu.Repository.SongRepository.Albums.SelectMany(album => album.Songs));
            this.SongDescriptions = songs;
            // The returned state comes only from the song repository; the sheet filtering does not
            // affect it.
            return this.Menu.Repository.SongRepository.OnlineLoadState;
        }

        public void OnTutorialSelected(EditorTutorial tutorial)
        {
            // The watched flag is set before the browser opens, whether or not the page loads.
            this.Menu.User.CreatorTutorialWatched = true;
            WebBrowser.Show(tutorial.Url.ToString());
        }

        public async Task OnSheetSelected(SheetDescription sheetDescription)
        {
            await this.Menu.MusicPickerMenuController.PickSong(sheetDescription);
        }

        public void OnSheetDetailsSelected(SheetDescription sheetDescription)
        {
            this.Menu.SheetDetailsMenuController.SheetDescription = sheetDescription;
            this.Menu.SheetDetailsMenuScreen.Navigate();
        }
        public async Task OnSongSelected(SongDescription songDescription)
        {
            bool featuredAndFresh = await this.Game.AssertFeaturedSongDownloaded(songDescription);
            // When the download check returns false, nothing is played and the method simply
            // completes.
            if (featuredAndFresh)
            {
                SongBase song = await this.Menu.Repository.SongRepository.GetRemoteSong(songDescription);

                // Editing mode and Expert difficulty are fixed here, whatever song was chosen.
                await this.Game.Play(new SheetDescription(song), songDescription, GameScreen.GameMode.Editing, Difficulty.Expert);
            }
        }
    }
}
