using System;
using DalviLia.Framework.IO;

using PrinoZa.Save;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents a note on a sheet of music.
/// </summary>
public class Note : SheetElement<Note>
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Note"/> class.
    /// </summary>
    /// <param name="sheet">
    /// The sheet where the element belongs to.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheet"/> is a null reference.
    /// </exception>
    public Note(Sheet sheet)
        : this(sheet, NoteType.Guitar, false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Note"/> class.
    /// </summary>
    /// <param name="sheet">
    /// The sheet where the element belongs to.
    /// </param>
    /// <param name="type">
    /// The type of the note.
    /// </param>
    /// <param name="starScore">
    /// If the note bears an extra special score.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheet"/> is a null reference.
    /// </exception>
    public Note(Sheet sheet, NoteType type, bool starScore)
        : base(sheet, TimeSpan.Zero)
    {
        Type = type;
        StarScore = starScore;
        // Random.Next's upper bound is exclusive, so a new note's color falls in 1 to 11.
        Color = random.Next(1, 12);
        Subtype = random.Next();
        // Guitar notes are never rotated; other types get a random rotation in [0, 4).
        Rotation = Type == NoteType.Guitar ? 0f : (float)random.NextDouble() * 4f;
        Points = new PointCollection(this);
        // Each added point gets a position handler so the note's play position follows its first
        // point.
        Points.ItemAdded += new EventHandler(Points_ItemAdded);
        Points.ItemRemoved += new EventHandler(Points_ItemRemoved);
        // Adding or removing any point also recomputes the note's play position, since the first
        // point may change.
        Points.ItemAdded += new EventHandler(Points_PlayPositionChanged);
        Points.ItemRemoved += new EventHandler(Points_PlayPositionChanged);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Note"/> class.
    /// </summary>
    /// <param name="sheet">
    /// The sheet where the element belongs to.
    /// </param>
    /// <param name="type">
    /// The type of the note.
    /// </param>
    /// <param name="starScore">
    /// If the note bears an extra special score.
    /// </param>
    /// <param name="color">
    /// The color of the note.
    /// </param>
    /// <param name="subtype">
    /// The subtype of the note.
    /// </param>
    /// <param name="rotation">
    /// The rotation of the note.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheet"/> is a null reference.
    /// </exception>
    public Note(Sheet sheet, NoteType type, bool starScore, int color, int subtype, float rotation)
        : this(sheet, type, starScore)
    {
        // These values replace the random ones set by the chained constructor.
        Color = color;
        Subtype = subtype;
        Rotation = rotation;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Note"/> class.
    /// </summary>
    /// <param name="sheet">
    /// The sheet where the element belongs to.
    /// </param>
    /// <param name="type">
    /// The type of the note.
    /// </param>
    /// <param name="starScore">
    /// If the note bears an extra special score.
    /// </param>
    /// <param name="playPosition">
    /// The associated position in time.
    /// </param>
    /// <param name="pitch">
    /// The associated position in space.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheet"/> is a null reference.
    /// </exception>
    public Note(Sheet sheet, NoteType type, bool starScore, TimeSpan playPosition, float pitch)
        : this(sheet, type, starScore)
    {
        // The note's play position comes from this first point through the ItemAdded handler.
        Points.Add(new Point(this, true, playPosition, pitch));
    }

    #endregion
    #region Hidden Fields

    private static Random random = new Random();
    /// <summary>
    /// These statics carry state between successive Load calls, so loading order affects the colors
    /// and subtypes assigned.
    /// </summary>
    private static int color = 1;
    private static int subtype = 1;
    /// <summary>
    /// MinValue means no note has been loaded yet, so the first note never matches it.
    /// </summary>
    private static TimeSpan playposition = TimeSpan.MinValue;

    #endregion
    #region Methods

    private void Points_ItemAdded(object sender, EventArgs e)
    {
        // Throws NullReferenceException if sender is not a Point.
        Point element = sender as Point;

        element.PlayPositionChanged += new EventHandler(Points_PlayPositionChanged);
    }

    private void Points_ItemRemoved(object sender, EventArgs e)
    {
        Point element = sender as Point;

        element.PlayPositionChanged -= new EventHandler(Points_PlayPositionChanged);
    }

    private void Points_PlayPositionChanged(object sender, EventArgs e)
    {
        // Points are kept in time order, so index 0 holds the earliest point; a note with no
        // points sits at zero.
        base.PlayPosition = Points.Count > 0 ? Points[0].PlayPosition : TimeSpan.Zero;
    }

    /// <summary>
    /// Loads a note from a box.
    /// </summary>
    /// <param name="box">
    /// The box containing the note.
    /// </param>
    /// <param name="sheet">
    /// The sheet where the note belongs to.
    /// </param>
    /// <returns>
    /// A note loaded from the specified box.
    /// </returns>
    public static Note Load(Box box, Sheet sheet)
    {
        NoteBox noteBox = box as NoteBox;
        Note note = new Note(sheet);
        // Type and StarScore are overwritten after the default constructor has already picked
        // rotation for a guitar note.
        note.Type = noteBox.NoteType;
        note.StarScore = noteBox.StarScore;

        // PlayPositions and Pitches are read as parallel lists; Pitches must hold at least as many
        // entries.
        for (int i = 0; i < noteBox.PlayPositions.Count; i++)
        {
            note.Points.Add(new Point(note, true, noteBox.PlayPositions[i], noteBox.Pitches[i]));
        }

        // Avoids repeating the previous note's color: with color 11 the next becomes 11 % 11 + 1 =
        // 1, keeping the range 1 to 11.
        note.Color = color == note.Color ? color % 11 + 1 : note.Color;
        note.Subtype = subtype == note.Subtype ? subtype + 1 : note.Subtype;

        // A note starting at the same time as the previous loaded note takes over its color and
        // subtype, so simultaneous notes look alike.
        if ((noteBox.PlayPositions.Count > 0 && noteBox.PlayPositions[0] == playposition))
        {
            note.Color = color;
            note.Subtype = subtype;
        }
        else
        {
            // Only notes at a new time update the remembered values.
            color = note.Color;
            subtype = note.Subtype;
            playposition = note.PlayPosition;
        }

        return note;
    }

    /// <summary>
    /// Saves the note to a box.
    /// </summary>
    /// <returns>
    /// A box containing the note.
    /// </returns>
    public Box Save()
    {
        // A note without points produces no box; callers must skip null.
        if (Points.Count == 0)
        {
            return null;
        }

        NoteBox box = new PrinoZa.Save.NoteBox();
        
        box.NoteType = Type;
        box.StarScore = StarScore;

        foreach (Point point in Points)
        {
            // Only control points are saved; generated in-between points are rebuilt on load.
            if (point.ControlPoint)
            {
                box.PlayPositions.Add(point.PlayPosition);
                // Pitch is rounded to the nearest whole number, so fractional pitches are lost on
                // save, e.g. 2.6 saves as 3.
                box.Pitches.Add((int)Math.Round(point.Pitch));
            }
        }

        return box;
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the collection of the sheet where the note belongs to.
    /// </summary>
    public override SheetCollection<Note> Collection
    {
        get
        {
            if (Sheet == null)
            {
                return null;
            }

            return Sheet.Notes;
        }
    }

    /// <summary>
    /// Gets the associated position in time.
    /// </summary>
    public override TimeSpan PlayPosition
    {
        get
        {
            return base.PlayPosition;
        }
        set
        {
            // A note's position is derived from its points, so setting it directly is refused.
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Gets or sets the color of the note.
    /// </summary>
    public int Color
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the subtype of the note.
    /// </summary>
    public int Subtype
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the rotation of the note.
    /// </summary>
    public float Rotation
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets if the note bears an extra special score.
    /// </summary>
    public bool StarScore
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the type of the note.
    /// </summary>
    public NoteType Type
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the collection of points that defines the positions in time and space of the note.
    /// </summary>
    public PointCollection Points
    {
        get;
        private set;
    }

    #endregion
}
}
