namespace DalviLia.Framework.Forms
{
  using System;
  using System.Collections;
  using System.Collections.Generic;

  using Microsoft.Xna.Framework;

  using DalviLia.Framework.Input.Touch;

  /// <summary>
  /// Defines a special container <see cref="Control" /> which arranges its
  /// child controls vertically according to respective physical simulation.
  /// </summary>
  public class ScrollBehavior : Control, IList<Control>, ICollection
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="ScrollBehavior" />
    /// class.
    /// </summary>
    public ScrollBehavior(ScreenManager screenManager)
      : base(screenManager)
    {
      // Configure defaults.
      Spacing        = 0.0f;
      // Limits scale with the content height; at a height of 800 the maximum speed is 3300 units/s
      // and friction is 2500 units/s².
      MaxVelocity    = ScreenManager.ContentResolution.Height * 4.125f;
      Friction       = ScreenManager.ContentResolution.Height * 3.125f;

      // Enable optimized rendering.
      Optimized      = true;
      // Several fingers may drag at once; drag deltas are divided among them.
      Multitouch     = true;

      // Enable child controls selection.
      Selectable     = true;
      Selected       += ScrollBehavior_Selected;
      FreeDrag       += ScrollBehavior_FreeDrag;
      Flick          += ScrollBehavior_Flick;
    }

    /// <summary>
    /// Stops the component.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ScrollBehavior_Selected(object sender, EventArgs e)
    {
      Stop();
      // On the first finger the drag restarts from the shown position, so an overscrolled list
      // does not jump back to the raw unclamped value.
      if (Selections.Count == 1)
      {
        unclampedPosition = position;
      }
    }

    /// <summary>
    /// Updates the component position by the dragged distance.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ScrollBehavior_FreeDrag(object sender, GestureEventArgs e)
    {
      // Dividing by the finger count averages the drag when several fingers each report their
      // movement.
      unclampedPosition += new Vector2(0.0f, e.Gesture.Delta.Y) / Selections.Count;
    }

    /// <summary>
    /// Updates the component velocity.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ScrollBehavior_Flick(object sender, GestureEventArgs e)
    {
      // A flick replaces the current velocity; it takes effect once all fingers are released.
      velocity = new Vector2(0.0f, e.Gesture.Delta.Y);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Resets the the display to its original state.
    /// </summary>
    public void Reset()
    {
      Stop();
      // Both positions are cleared, so the next drag starts from the top.
      position          = Vector2.Zero;
      unclampedPosition = Vector2.Zero;
    }

    /// <summary>
    /// Stops the simulation.
    /// </summary>
    public void Stop()
    {
      velocity = Vector2.Zero;
    }

    #endregion

    #region Methods / Collection

    /// <summary>
    /// Adds an item to the <see cref="ScrollBehavior" />.
    /// </summary>
    /// <param name="item">The object to add.</param>
    public void Add(Control item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      // Duplicates are rejected because one control cannot sit at two positions in the list.
      if (items.Contains(item))
      {
        throw new ArgumentException("Item is already in the collection.");
      }

      items.Add(item);
    }

    /// <summary>
    /// Removes all items from the <see cref="ScrollBehavior" />.
    /// </summary>
    public void Clear()
    {
      items.Clear();
    }

    /// <summary>
    /// Determines whether the <see cref="ScrollBehavior" /> contains a
    /// specific value.
    /// </summary>
    /// <param name="item">The object to locate.</param>
    /// <returns>True if the item is provisioned, false otherwise.</returns>
    public bool Contains(Control item)
    {
      return items.Contains(item);
    }

    /// <summary>
    /// Copies the elements of the <see cref="ScrollBehavior" /> to an array, starting
    /// at a particular array index.
    /// </summary>
    /// <param name="array">The one-dimensional array that is the destination of the elements copied from <see cref="ScrollBehavior" />. The array must have zero-based indexing. </param>
    /// <param name="arrayIndex">Index in the destination array where copying begins. </param>
    /// <exception cref="ArgumentException"><paramref name="arrayIndex" /> index is equal to or greater than the length of the array. Number of elements in the source <see cref="ScrollBehavior" /> exceeds the space from <paramref name="arrayIndex" /> to the end of the destination <paramref name="array" />. </exception>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="array" /> is null. </exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex" /> is less than 0. </exception>
    public void CopyTo(Control[] array, int arrayIndex)
    {
      items.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Copies the elements of the <see cref="ScrollBehavior" /> to an array, starting
    /// at a particular array index.
    /// </summary>
    /// <param name="array">The one-dimensional array that is the destination of the elements copied from <see cref="ScrollBehavior" />. The array must have zero-based indexing. </param>
    /// <param name="index">Index in the destination array where copying begins. </param>
    /// <exception cref="ArgumentException"><paramref name="index" /> is equal to or greater than the length of the array. -or- Number of elements in the source <see cref="ScrollBehavior" /> exceeds the space from <paramref name="index" /> to the end of the destination <paramref name="array" />. </exception>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="array" /> is null. </exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index" /> is less than 0. </exception>
    /// <exception cref="InvalidCastException">The type of the source <see cref="ScrollBehavior" /> cannot be cast automatically to the type of the destination <paramref name="array" />. </exception>
    void ICollection.CopyTo(Array array, int index)
    {
      ((ICollection)items).CopyTo(array, index);
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return items.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>An enumerator that can be used to iterate through the collection.</returns>
    IEnumerator<Control> IEnumerable<Control>.GetEnumerator()
    {
      return items.GetEnumerator();
    }

    /// <summary>
    /// Determines the index of a specific item in the <see cref="ScrollBehavior" />.
    /// </summary>
    /// <param name="item">The object to locate.</param>
    /// <returns>The index of item if found in the list; otherwise, -1.</returns>
    public int IndexOf(Control item)
    {
      return items.IndexOf(item);
    }

    /// <summary>
    /// Inserts an item to the <see cref="ScrollBehavior" /> at the specified
    /// index.
    /// </summary>
    /// <param name="index">The zero-based index at which item should be inserted.</param>
    /// <param name="item">The object to insert.</param>
    public void Insert(int index, Control item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      if (items.Contains(item))
      {
        throw new ArgumentException("Item is already in the collection.");
      }

      items.Insert(index, item);
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the
    /// <see cref="ScrollBehavior" />.
    /// </summary>
    /// <param name="item">The object to remove.</param>
    /// <returns>true if item was successfully removed from the <see cref="ScrollBehavior" />; otherwise, false. This method also returns false if item is not found in the original <see cref="ScrollBehavior" />.</returns>
    public bool Remove(Control item)
    {
      return items.Remove(item);
    }

    /// <summary>
    /// Removes the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    public void RemoveAt(int index)
    {
      items.RemoveAt(index);
    }

    #endregion

    #region Methods / Simulation

    /// <summary>
    /// Organizes all controls vertically.
    /// </summary>
    private void Organize()
    {
      // The visible area uses the control's own position and size, in the same coordinate space as
      // the child positions.
      Rectangle visible = new Rectangle(
        (int)Position.X, (int)Position.Y, Size.Width, Size.Height);

      // Children start at the top margin, shifted by the scroll offset, which is zero or negative.
      Vector2 cursor = new Vector2(Margin.Left, Margin.Top) +
        position + Position;

      for (int i = 0; i < items.Count; i++)
      {
        // Heights include Scale, so a child shrunk by a tap moves the children below it.
        float childHeight = items[i].Size.Height * items[i].Scale;
        float childWidth  = items[i].Size.Width * items[i].Scale;

        items[i].Position = cursor;

        // Optimize out displaying controls which are not presented in the visible
        // part of the screen.
        if (Optimized)
        {
          Rectangle childVisible = new Rectangle(
            (int)cursor.X,
            (int)cursor.Y,
            (int)childWidth,
            (int)childHeight);
          // Children outside the visible area are hidden, which also covers those partly scrolled
          // out.
          items[i].Visible = visible.Intersects(childVisible);
        }

        // Spacing comes only between children, matching GetHeight.
        cursor += new Vector2(0.0f, childHeight + Spacing);
      }
    }

    /// <summary>
    /// Calculates the height of the <see cref="ScrollBehavior" />
    /// </summary>
    private float GetHeight()
    {
      float height = 0.0f;

      for (int i = 0; i < items.Count; i++)
      {
        height += items[i].Size.Height * items[i].Scale;
      }
      // With n items there are n - 1 gaps; an empty list has height zero.
      height += Math.Max(items.Count - 1, 0) * Spacing;

      return height;
    }

    /// <summary>
    /// The "infinite" softclamp function.
    /// https://www.desmos.com/calculator/hzrth2zi9l
    /// </summary>
    private float SoftClamp(float x, float min, float max)
    {
      if (x < min)
      {
        // Overscroll is scaled by SpringMaxOffset / SpringMaxDrag, which is one third, and capped
        // at SpringMaxDrag; dragging 300 past the edge shows 100, and dragging 400 or more shows
        // about 133.
        return Math.Max(x - min, -SpringMaxDrag) * SpringMaxOffset / SpringMaxDrag + min;
      }
      else if (x > max)
      {
        return Math.Min(x - max, SpringMaxDrag) * SpringMaxOffset / SpringMaxDrag + max;
      }

      return x;
    }

    /// <summary>
    /// The "asymptotic" softclamp function.
    /// https://www.desmos.com/calculator/v7ykembt85
    /// </summary>
    private float ReturnClamp(float x, float min, float max)
    {
      if (x < min)
      {
        // Each frame closes 10 % of the gap plus 2 units without passing the bound; an overshoot
        // of 100 becomes 88.
        return Math.Min(x + (min - x) * SpringReturnRate + SpringReturnMin, min);
      }
      else if (x > max)
      {
        return Math.Max(x + (max - x) * SpringReturnRate - SpringReturnMin, max);
      }

      return x;
    }

    private float ApplyVelocity(float v, float dt, float x, float min, float max)
    {
      // Velocity is clamped first, then reduced by friction toward zero without changing its sign.
      v = MathHelper.Clamp(v, -MaxVelocity, MaxVelocity);
      v = (Math.Max(Math.Abs(v) - dt * Friction, 0.0f) * Math.Sign(v));

      if (x < min)
      {
        // Out of bounds, braking grows with the overshoot; at 50 past the edge it is ten times the
        // normal friction.
        return (Math.Max(Math.Abs(v) - dt * Friction / 5.0f * Math.Abs(x - min), 0.0f) * Math.Sign(v));
      }
      else if (x > max)
      {
        return (Math.Max(Math.Abs(v) - dt * Friction / 5.0f * Math.Abs(x - max), 0.0f) * Math.Sign(v));
      }

      return v;
    }

    /// <summary>
    /// Updates the component.
    /// </summary>
    /// <param name="gameTime">Time elapsed since the last call to
    /// <see cref="Update" />.</param>
    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // min is the most negative scroll offset; content of 1000 with a margin of 20 in a height of
      // 800 gives -220, and content that fits gives 0.
      float min = -Math.Max(GetHeight() + Margin.Vertical - Size.Height, 0.0f);
      float max = 0.0f;

      // While touched, the position follows the finger through the soft clamp; physics applies
      // only after release.
      if (Selections.Count > 0)
      {
        position = new Vector2(0.0f, SoftClamp(unclampedPosition.Y, min, max));
      }
      else
      {
        float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
        velocity = new Vector2(0.0f, ApplyVelocity(velocity.Y, dt, position.Y, min, max));
        
        // The spring back toward the bounds starts only once the velocity reaches zero.
        if (velocity == Vector2.Zero)
        {
          position = new Vector2(0.0f, ReturnClamp(position.Y, min, max));
        }
        else
        {
          position = position + (velocity * dt);
        }
      }

      // SpaceBefore and SpaceAfter are the remaining scroll distances; they are negative while
      // overscrolled.
      SpaceBefore = max - position.Y;
      SpaceAfter  = position.Y - min;

      // Layout runs after the position update, so children follow this frame's offset.
      Organize();

      // Prevent interaction with not entirely visible controls.
      bool containsVisible = position.Y >= min && position.Y <= max && velocity == Vector2.Zero;
      // Children accept taps only when the list is at rest within its bounds.
      for (int i = 0; i < items.Count; i++)
      {
        items[i].Selectable = containsVisible;
      }
    }

    #endregion

    #region Fields / Static

    /// <summary>
    /// The amount of drag when the scrollable container is back within bounds
    /// </summary>
    private const float SpringReturnRate = 0.1f;

    /// <summary>
    /// The minimum distance the scrollable container moves during its
    /// "settle" animation.
    /// </summary>
    private const float SpringReturnMin = 2.0f;

    /// <summary>
    /// Drag distance beyond a bound after which the displayed overscroll stops growing.
    /// </summary>
    private const float SpringMaxDrag = 400.0f;

    /// <summary>
    /// Largest overscroll shown, one third of SpringMaxDrag.
    /// </summary>
    private const float SpringMaxOffset = 133.33333f;

    #endregion

    #region Fields

    private Vector2 velocity = Vector2.Zero;
    private Vector2 position = Vector2.Zero;
    /// <summary>
    /// The raw drag position, kept so the soft clamp can be applied again every frame.
    /// </summary>
    private Vector2 unclampedPosition = Vector2.Zero;
    private List<Control> items = new List<Control>();

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the friction value.
    /// </summary>
    public float Friction { get; set; }

    /// <summary>
    /// Gets or sets the maximum velocity value, which cannot be exceeded even
    /// if a flick produces a higher absolute velocity.
    /// </summary>
    public float MaxVelocity { get; set; }

    /// <summary>
    /// Gets or sets the distance between controls.
    /// </summary>
    public float Spacing { get; set; }

    /// <summary>
    /// Gets or sets whether all hidden <see cref="Control" /> should be
    /// hidden from draw calls.
    /// </summary>
    public bool Optimized { get; set; }

    public float SpaceBefore { get; private set; }

    public float SpaceAfter { get; private set; }

    #endregion

    #region Indexers

    /// <summary>
    /// Gets or sets the item at the specified index.
    /// </summary>
    /// <returns>
    /// The element at the specified index.
    /// </returns>
    /// <param name="index">The zero-based index of the element to get or set.</param>
    /// <exception cref="ArgumentOutOfRangeException">The <paramref name="index" /> is less than 0.-or- <paramref name="index" /> is equal to or greater than the capacity.</exception>
    public Control this[int index]
    {
      get { return items[index]; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException();
        }

        // This also rejects assigning the item that already sits at the same index.
        if (items.Contains(value))
        {
          throw new ArgumentException("Item is already in the collection.");
        }

        items[index] = value;
      }
    }

    #endregion

    #region Properties / Collection

    /// <summary>
    /// Gets the number of items contained in the <see cref="ScrollBehavior" />.
    /// </summary>
    public int Count
    {
      get { return items.Count; }
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="ScrollBehavior" /> is read-only.
    /// </summary>
    /// <returns>true if the <see cref="ScrollBehavior" /> is read-only; otherwise, false.</returns>
    bool ICollection<Control>.IsReadOnly
    {
      get { return ((ICollection<Control>)items).IsReadOnly; }
    }

    /// <summary>
    /// Gets a value indicating whether access to the <see cref="ScrollBehavior" /> is synchronized (thread safe).
    /// </summary>
    /// <returns>true if access to the <see cref="ScrollBehavior" /> is synchronized (thread safe); otherwise, false.</returns>
    bool ICollection.IsSynchronized
    {
      get { return ((ICollection)items).IsSynchronized; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the
    /// <see cref="ScrollBehavior" />.
    /// </summary>
    /// <returns>An object that can be used to synchronize access to the <see cref="ScrollBehavior" />.</returns>
    object ICollection.SyncRoot
    {
      get { return ((ICollection)items).SyncRoot; }
    }

    #endregion
  }
}
