/*
 * Starts play of the chosen song and sheet at a picked difficulty, and sends locked Hard or Expert
 * picks to an unlock flow instead. DifficultyUnlocked is read live from the monetization
 * repository, and the constructor forwards that repository's change events so bound views refresh.
 * Unlocking first fulfils an owned "difficulty" or "fanpack" product, and only otherwise offers
 * the local product through the coin menu.
 */
using System;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.GameScreen;
using DalviLia.Framework.Store;

namespace PrinoZa.MenuLayer.Controllers
{
	/// <summary>
	/// Menu controller for choosing a difficulty; Hard and Expert need the "difficulty" unlock or
	/// the "fanpack" bundle.
	/// </summary>
	public class DifficultyMenuController : MenuController
	{
		InAppProduct difficulty;
		
		SongDescription songDescription;
		public SongDescription SongDescription
		{
			get { return songDescription; }
			set
			{
				if (songDescription != value)
				{
					songDescription = value;
					OnPropertyChanged();
				}
			}
		}
		
		SheetDescription sheetDescription;
		public SheetDescription SheetDescription
		{
			get { return sheetDescription; }
			set
			{
				if (sheetDescription != value)
				{
					sheetDescription = value;
					OnPropertyChanged();
				}
			}
		}
		
		public bool DifficultyUnlocked
		{
			get { return Menu.Repository.Monetization.IsProductPurchased("difficulty") || Menu.Repository.Monetization.IsProductPurchased("fanpack"); }
		}
		
		public DifficultyMenuController(Menu parent) : base(parent)
		{
			Tooltip = "Pick a difficulty to start playing!";
			
			// Only the id and the Durable type are set; this instance is passed to the coin menu,
			// and its Purchased flag is logged.
			difficulty = new InAppProduct("difficulty", "", "", "", DalviLia.Framework.Store.InAppProductType.Durable);
			
			// DifficultyUnlocked has no field of its own, so every monetization change is raised
			// as a change here.
			Menu.Repository.Monetization.PropertyChanged += (sender, args) => OnPropertyChanged();
		}
		
		public async Task DifficultySelected(Difficulty difficulty)
		{
			if (SongDescription != null && SheetDescription != null)
			{
				// A locked Hard or Expert pick goes to the unlock flow instead of starting play;
				// it does not retry play afterwards.
				if (!DifficultyUnlocked && (difficulty == Difficulty.Hard || difficulty == Difficulty.Expert))
					await UnlockDifficultySelected();
				else
				{
					// Any false step stops silently: the song must download before the sheet is
					// loaded and play starts.
					bool songLoaded = await Game.AssertFeaturedSongDownloaded(SongDescription);

					if (songLoaded)
					{
						bool sheetLoaded = await Menu.Repository.SheetRepository.AssertSheetLoaded(this.sheetDescription);

						if (sheetLoaded)
							await Menu.Game.Play(SheetDescription, SongDescription, GameMode.Playing, difficulty);
					}
				}
			}
		}
		
		public async Task UnlockDifficultySelected()
		{
			if (!DifficultyUnlocked)
			{
				bool gotUnlock = false;
				InAppProduct product;
				
				if (Menu.Repository.Monetization.TryGetProduct("difficulty", out product) && product.Purchased)
					gotUnlock = await Menu.Repository.Monetization.TryFulfillProduct(product);
				
				// The fanpack is tried only if the difficulty product was not owned or failed to
				// fulfil.
				if (!gotUnlock && Menu.Repository.Monetization.TryGetProduct("fanpack", out product) && product.Purchased)
					gotUnlock = await Menu.Repository.Monetization.TryFulfillProduct(product);
				
				if (!gotUnlock)
				{
					await Menu.CoinMenuController.OnProductSelected(this.difficulty);

					// Purchased is read after the coin menu flow has been awaited, so the event
					// records its outcome.
					var flurryEvent = new FlurryEvent("Buy difficulty");
					flurryEvent.AddParameter("Purchased", this.difficulty.Purchased.ToString());
					flurryEvent.Log();
				}
			}
		}
		
		protected override async Task<LoadState> Load(bool online)
		{
			return LoadState.LoadedOnline;
		}
	}
}
