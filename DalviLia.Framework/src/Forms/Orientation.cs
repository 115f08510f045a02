namespace DalviLia.Framework.Forms {
    /// <summary>
    /// Which way a control lays out its content; a vertical PictureBox shows its image a quarter
    /// turn clockwise.
    /// </summary>
    public enum Orientation {
        Horizontal, Vertical
    }
}
