/*
 * Queues popup messages in arrival order for the view, raising a property change on each Emit.
 */
using System.Collections.Generic;
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.GameLayer.Controllers
{
    public class PopupController : InterfaceController<Game>
    {
        private Queue<string> texts = new Queue<string>();
        public bool HasText { get { return texts.Count > 0; } }

        public PopupController(Game parent) : base(parent)
        {
        }

        public void Emit(string text)
        {
            texts.Enqueue(text);
            OnPropertyChanged();
        }

        public string GetText()
        {
            // Returns null when the queue is empty rather than throwing.
            if (!HasText) return null;
            return texts.Dequeue();
        }
        public void Clear()
        {
            texts.Clear();
        }
    }
}
