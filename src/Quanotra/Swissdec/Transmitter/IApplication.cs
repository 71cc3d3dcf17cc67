/*
 * Contract for the running application: its identifying Uri and a way to exit.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IApplication
    {
        Uri Uri { get; }

        void Exit();
    }
}
