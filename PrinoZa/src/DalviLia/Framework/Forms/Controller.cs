/*
 * Binds a model that reports property changes to a view whose runtime type must equal ViewType,
 * and re-runs the subclass's Bind() when the model, the view or a model property changes.
 * Assigning Model unhooks the old model, hooks the new one, then calls the change handler, which
 * runs Bind() only if a view is attached. Assigning View runs Unbind and Bind(UIElement) on the
 * old and new views, and the default Bind(UIElement) calls Bind(). SelectableController adds a
 * Selected event raised when the bound view is tapped.
 */
using System;
using System.ComponentModel;
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
    public abstract class Controller
    {
        /// <summary>
        /// One delegate instance is kept so that Bind(model) and Unbind(model) both wrap the same
        /// handler when subscribing and unsubscribing.
        /// </summary>
        private EventHandler PropertyChanged;
        
        private INotifyPropertyChanged model;
        public INotifyPropertyChanged Model
        {
            get
            {
                return model;
            }
            set
            {
                if (model == value)
                    return;
                
                if (model != null)
                    Unbind(model);
                
                model = value;
                
                if (model != null)
                    Bind(model);
                
                // Runs after the new model is hooked, so Bind() sees the new model; setting Model
                // to null still triggers Bind() while a view is attached.
                if (PropertyChanged != null)
                    PropertyChanged(this, EventArgs.Empty);
            }
        }
        
        private UIElement view;
        public UIElement View
        {
            get
            {
                return view;
            }
            set
            {
                // A view of any other type, a subclass of ViewType included, becomes null, so
                // assigning it detaches the current view.
                value = value != null && value.GetType() == ViewType ? value : null;
                if (view == value)
                    return;
                
                if (view != null)
                    Unbind(view);
                
                view = value;
                
                if (view != null)
                    Bind(view);
            }
        }
        
        public abstract Type ViewType
        {
            get;
        }
        
        protected Controller()
        {
            PropertyChanged = Model_PropertyChanged;
        }
        
        private void Model_PropertyChanged(object sender, EventArgs e)
        {
            if (View != null)
                Bind();
        }
		
		protected abstract void Bind();
        
        protected virtual void Bind(UIElement view)
        {
			Bind();
        }
        
        protected virtual void Unbind(UIElement view)
        {
        }
        
        protected virtual void Bind(INotifyPropertyChanged model)
        {
            model.PropertyChanged += new PropertyChangedEventHandler(PropertyChanged);
        }
        
        protected virtual void Unbind(INotifyPropertyChanged model)
        {
            model.PropertyChanged -= new PropertyChangedEventHandler(PropertyChanged);
        }
    }
    
    public abstract class SelectableController : Controller
    {
        private DalviLia.Framework.Input.Touch.GestureEventHandler Tap;
		public bool Selectable
		{
			get
			{
				// True only while at least one handler is subscribed to Selected.
				return Selected != null;
			}
		}

        public event EventHandler Selected;
		
		protected SelectableController()
			: base()
		{
			Tap = View_Tap;
		}
        
        private void View_Tap(object sender, GestureEventArgs e)
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }
        
        protected override void Bind(UIElement view)
        {
            base.Bind(view);
            
            view.Tap += Tap;
		}
        
        protected override void Unbind(UIElement view)
        {
            base.Unbind(view);
            
            view.Tap -= Tap;
		}
	}
}
