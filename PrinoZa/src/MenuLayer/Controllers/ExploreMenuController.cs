/*
 * Shows one named top list of sheets and passes a picked sheet either to the music picker or to
 * the sheet details screen. Load replaces the list with what the repository returns for this list
 * type. A null result fails the load and keeps the previous list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.WebServices;

namespace PrinoZa.MenuLayer.Controllers
{
	public class ExploreMenuController : MenuController
	{
		public string Name { get; private set; }
		
		public TopListType TopListType { get; private set; }
		
		List<SheetDescription> sheetDescriptions;
		public List<SheetDescription> SheetDescriptions
		{
			get { return sheetDescriptions; }
			set
			{
				if (sheetDescriptions != value)
				{
					sheetDescriptions = value;
					OnPropertyChanged();
				}
			}
		}
		
		public ExploreMenuController(Menu menu, string name, TopListType topListType) : base(menu)
		{
			this.Name = name;
			this.TopListType = topListType;
			
			Tooltip = "Explore the greatest sheets";
			
			// Starts empty rather than null, so views can bind before the first load.
			SheetDescriptions = new List<SheetDescription>();
		}
		
		protected override async Task<LoadState> Load(bool online)
		{
			var result = await Menu.Repository.GetTopSheets(TopListType, online);

			var sheetDescriptions = result;

			if (sheetDescriptions == null)
				return LoadState.LoadFailed;

			SheetDescriptions = sheetDescriptions;

			return LoadState.LoadedOnline;
		}
		
		public async Task OnSheetSelected(SheetDescription sheetDescription)
		{
			await Menu.MusicPickerMenuController.PickSong(sheetDescription);
		}
		
		public void OnSheetDetailsSelected(SheetDescription sheetDescription)
		{
			// The details controller gets the sheet before navigation, so the screen opens on it.
			Menu.SheetDetailsMenuController.SheetDescription = sheetDescription;
			
			Menu.SheetDetailsMenuScreen.Navigate();
		}
	}
}
