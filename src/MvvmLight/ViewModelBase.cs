/*
 * Base view models that attach themselves to a view, plus a variant that also offers a lazily
 * created shared instance per view model type.
 */
using System;
using System.Windows;


namespace MvvmLight
{
    public abstract class ViewModelBase : ViewModelBase<FrameworkElement>, IViewModelInteractive<FrameworkElement>
    {
        public ViewModelBase()
        {
        }
    }
    public abstract class ViewModelBase<TView> : ObservableObject, IViewModelInteractive<TView> where TView : FrameworkElement
    {
        #region ctor
        protected ViewModelBase()
        {
        }
        #endregion
        #region DefaultView

        private TView _defaultView;
        public virtual TView DefaultView
        {
            get
            {
                return this._defaultView;
            }
            set
            {
                this._defaultView = value;
                // The view model becomes the view's DataContext so its bindings resolve here;
                // setting null only clears the field, leaving the old view's DataContext.
                if (this._defaultView != null)
                {
                    this._defaultView.DataContext = this;
                }
            }
        }
        #endregion

    }

    public abstract class ViewModelBase<TView, TViewModel> : ViewModelBase<TView>
        where TView : FrameworkElement
        where TViewModel : class
    {
        #region ctor
        protected ViewModelBase()
        {
        }
        #endregion
        #region DefaultViewModel
        /// <summary>
        /// Static in a generic class, so each closed ViewModelBase&lt;TView, TViewModel&gt; has its
        /// own Lazy; TViewModel needs a public parameterless constructor, created once across
        /// threads.
        /// </summary>
        private static Lazy<TViewModel> _defaultViewModel = new Lazy<TViewModel>(() =>
            {
                return Activator.CreateInstance<TViewModel>();
            });

        public static TViewModel DefaultViewModel { get { return _defaultViewModel.Value; } }
        #endregion
    }
}
