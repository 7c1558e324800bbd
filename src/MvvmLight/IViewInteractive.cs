/*
 * Declares a settable DefaultViewModel through which a view exposes its view model.
 */
namespace MvvmLight
{
    public interface IViewInteractive<TViewModel>
    {
        TViewModel                DefaultViewModel  { get; set; }
    }
}
