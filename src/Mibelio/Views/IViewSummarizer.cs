/*
 * Takes events through OnEvent and exposes views as a disposable observable.
 */
namespace Mibelio.Views {
    using System;
    using Mibelio.Data;

    public interface IViewSummarizer : IDisposable
    {
        void OnEvent(Event evt);
        IObservable<IView> GetViews();
    }
}
