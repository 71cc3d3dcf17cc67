/*
 * Stateless marker type whose shared instance prints as its runtime type name.
 */
namespace Quanotra.Swissdec.Consumer
{
    public class Ack
    {
        public static readonly Ack Default = new Ack();

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
