/*
 * Pairs a command with a value of type T that describes its step.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandStep<T>
    {
        ICommand Command { get; }
        T Step { get; }
    }
}
