using System;

namespace PrinoZa.GameScreen
{
    public abstract partial class Seeker<T>
    {
        /// <summary>
        /// Items after the added one move up by one index; an item added inside the emitted window
        /// is emitted at once, so points added in the editor appear.
        /// </summary>
        private void Collection_ItemAdded(object sender, EventArgs e)
        {
            T item = (T)sender;
            int index = collection.IndexOf(item);
            if (index < 0)
                index = ~index;

            if (index < prevStartIndex)
            {
                prevStartIndex++;
                prevEndIndex++;
            }
            else if (index < prevEndIndex)
            {
                prevEndIndex++;
                Emit(item);
            }
        }

        /// <summary>
        /// Items after the removed one move down by one index.
        /// </summary>
        private void Collection_ItemRemoved(object sender, EventArgs e)
        {
            T item = (T)sender;
            int index = collection.IndexOf(item);
            if (index < 0)
                index = ~index;

            if (index < prevStartIndex)
            {
                prevStartIndex--;
                prevEndIndex--;
            }
            else if (index < prevEndIndex)
            {
                prevEndIndex--;
            }
        }
    }
}
