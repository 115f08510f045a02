using System;
using Microsoft.Xna.Framework;

namespace PrinoZa.Grid.Models
{
    /// <summary>
    /// Toggle tile model with no icon and a button color.
    /// </summary>
    public class OnOffModel : TwoLineItemModel
    {
        private Color buttonColor;

        /// <summary>
        /// Gets or sets the color of the button.
        /// </summary>
        /// <value>The color of the button.</value>
        public Color ButtonColor
        {
            get
            {
                return buttonColor;
            }
            set
            {
                if (buttonColor != value)
                {
                    buttonColor = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool value;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public bool Value
        {
            get
            {
                return value;
            }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged();
                    // ValueChanged follows the property notice and fires only on a real change.
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the check requirements function.
        /// </summary>
        /// <value>The check requirements function.</value>
        public Func<bool> CheckRequirementsFunction { get; private set; }

        /// <summary>
        /// Occurs when value changed.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnOffModel"/> class.
        /// </summary>
        /// <param name="line1">Line1.</param>
        /// <param name="line2">Line2.</param>
        /// <param name="backgroundColor">Background color.</param>
        /// <param name="buttonColor">Button color.</param>
        public OnOffModel(string line1, string line2, Color backgroundColor, Color buttonColor, Func<bool> checkRequirements) : base(null, line1, line2, backgroundColor)
        {
            // Set on fields, so construction raises no change notices.
            this.buttonColor = buttonColor;
            this.CheckRequirementsFunction = checkRequirements;
        }
    }
}
