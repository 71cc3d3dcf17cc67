namespace Mibelio.Views
{
    /// <summary>
    /// Marker of the views a summarizer publishes.
    /// </summary>
    public interface IView
    {
    }
}
