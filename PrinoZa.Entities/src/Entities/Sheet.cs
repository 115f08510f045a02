using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.IO;

using PrinoZa.Save;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents a sheet of music.
/// </summary>
public class Sheet
{
    #region Static Properties

    /// <summary>
    /// The duration of a trial.
    /// </summary>
    public static readonly TimeSpan TrialDuration = TimeSpan.FromSeconds(60.0);

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Sheet"/> class.
    /// </summary>
    public Sheet()
        : this(TimeSpan.FromSeconds(1.5))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Sheet"/> class.
    /// </summary>
    /// <param name="speed">
    /// The speed of the sheet.
    /// </param>
    public Sheet(TimeSpan speed)
    {
        Speed = speed;
        Notes = new SheetCollection<Note>(this);
        Points = new SheetCollection<Point>(this);
        Log = new Log(this);
        Notes.ItemAdded += new EventHandler(Notes_ItemAdded);
        Notes.ItemRemoved += new EventHandler(Notes_ItemRemoved);
    }

    #endregion
    #region Event Handlers

    private void Notes_ItemAdded(object sender, EventArgs e)
    {
        Note element = sender as Note;

        // The sheet-wide point collection mirrors every note's points through these handlers.
        element.Points.ItemAdded += new EventHandler(Points_ItemAdded);
        element.Points.ItemRemoved += new EventHandler(Points_ItemRemoved);

        // Points a note already had before joining the sheet are copied in.
        for (int i = 0; i < element.Points.Count; i++)
        {
            Points.Add(element.Points[i]);
        }
    }

    private void Notes_ItemRemoved(object sender, EventArgs e)
    {
        Note element = sender as Note;

        element.Points.ItemAdded -= new EventHandler(Points_ItemAdded);
        element.Points.ItemRemoved -= new EventHandler(Points_ItemRemoved);

        for (int i = 0; i < element.Points.Count; i++)
        {
            Points.Remove(element.Points[i]);
        }
    }

    private void Points_ItemAdded(object sender, EventArgs e)
    {
        Points.Add(sender as Point);
    }

    private void Points_ItemRemoved(object sender, EventArgs e)
    {
        Points.Remove(sender as Point);
    }

    #endregion
    #region Methods

    public static Sheet Load(Box box, bool trial)
    {
        SheetBox sheetBox = box as SheetBox;
        // A loaded sheet always uses the default speed.
        Sheet sheet = new Sheet();

        foreach (NoteBox noteBox in sheetBox.SelectBoxes("note"))
        {
            sheet.Notes.Add(Note.Load(noteBox, sheet));
        }

        sheet.IsTrial = trial;
        // Loading is not recorded in the log.
        sheet.Log.Clear();
        return sheet;
    }

    public void Reload(Box box)
    {
        SheetBox sheetBox = box as SheetBox;
        foreach (NoteBox noteBox in sheetBox.SelectBoxes("note"))
        {
            Note note = Note.Load(noteBox, this);
            // Notes inside the trial minute are skipped, as they are assumed to be already loaded
            // from the trial sheet.
            if (!(note.PlayPosition >= TimeSpan.Zero && note.PlayPosition < TrialDuration))
                Notes.Add(note);
        }

        // After reloading the full content the sheet is no longer a trial.
        this.IsTrial = false;
        this.Log.Clear();
    }

    public Box Save()
    {
        SheetBox box = new SheetBox();

        foreach (Note note in Notes)
        {
            Box noteBox = note.Save();
            if (noteBox != null)
            {
                box.SubBoxes.Add(noteBox);
            }
        }

        return box;
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets or sets if the sheet is a trial.
    /// </summary>
    public bool IsTrial
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the log of the sheet.
    /// </summary>
    public Log Log
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the speed of the sheet.
    /// </summary>
    public TimeSpan Speed
    {
        get;
        set;
    }

    /// <summary>
    /// Gets the collection of notes.
    /// </summary>
    public SheetCollection<Note> Notes
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the collection of point in all the notes in the sheet.
    /// </summary>
    public SheetCollection<Point> Points
    {
        get;
        private set;
    }

    #endregion
}
}
