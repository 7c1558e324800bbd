/*
 * Declares a settable DefaultView, limited to FrameworkElement types, for a view model.
 */
using System.Windows;

namespace MvvmLight
{
    public interface IViewModelInteractive<TView> where TView:FrameworkElement
    {
        TView                     DefaultView       { get; set; }
    }
}
