/*
 * Pairs a model object with a view whose type is exactly ViewType. Setting Model unbinds the old
 * model, binds the new one, then calls a stored handler. Binding an INotifyPropertyChanged model
 * hooks that same handler to its PropertyChanged, so model changes re-run the abstract Bind while
 * a view is attached. Setting View rejects views of any other type and calls Bind once on attach.
 */
using System;

namespace DalviLia.Framework.Forms
{
    public abstract class Controller
    {
        /// <summary>
        /// Holds the one delegate instance used for both subscribing and unsubscribing, so Unbind
        /// removes exactly what Bind added.
        /// </summary>
        EventHandler PropertyChanged;
        object model;
        UIElement view;

        public abstract Type ViewType { get; }
        public object Model
        {
            get { return model; }
            set
            {
                if (model == value) return;
                if (model != null) Unbind(model);
                model = value;
                if (model != null) Bind(model);
                // The handler is called directly after a swap, so the view refreshes even when the
                // new model raises no notifications.
                if (PropertyChanged != null) PropertyChanged(this, EventArgs.Empty);
            }
        }
        public UIElement View
        {
            get { return view; }
            set
            {
                // The match is exact, so a subclass of ViewType becomes null and detaches the
                // current view.
                value = (value != null && value.GetType() == ViewType) ? value : null;
                if (view == value) return;
                if (view != null) Unbind(view);
                view = value;
                if (view != null) Bind(view);
            }
        }

        protected Controller()
        {
            PropertyChanged = Model_PropertyChanged;
        }

        void Model_PropertyChanged(object sender, EventArgs e)
        {
            if (View != null) Bind();
        }

        protected abstract void Bind();

        protected virtual void Bind(UIElement view)
        {
            Bind();
        }

        protected virtual void Unbind(UIElement view)
        {

        }

        protected virtual void Bind(object model)
        {
            if (model is INotifyPropertyChanged) (model as INotifyPropertyChanged).PropertyChanged += PropertyChanged;
        }

        protected virtual void Unbind(object model)
        {
            if (model is INotifyPropertyChanged) (model as INotifyPropertyChanged).PropertyChanged -= PropertyChanged;
        }
    }
}
