/*
 * Groups what a playable tutorial needs: its name, difficulty, song description and the tutorial
 * sheet that supplies its sections, all fixed at construction.
 */
using PrinoZa.Entities;
using PrinoZa.Tutorials.Sheet;

namespace PrinoZa.Tutorials
{
	public class PlayTutorial
	{
		public string Name { get; private set; }

		public Difficulty Difficulty { get; private set; }

		public SongDescription SongDescription { get; private set; }

		public TutorialSheet TutorialSheet { get; private set; }

		public PlayTutorial (string name, Difficulty difficulty, SongDescription songDescription, TutorialSheet tutorialSheet)
		{
			Name = name;
			Difficulty = difficulty;
			SongDescription = songDescription;
			TutorialSheet = tutorialSheet;
		}
	}
}
