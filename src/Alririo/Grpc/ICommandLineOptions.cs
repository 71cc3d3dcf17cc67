/*
 * Maps command-line arguments and the server's state to an action to run.
 */
using System;

namespace Alririo.Grpc
{
    public interface ICommandLineOptions
    {
        Action GetInternalAction(string[] args, bool shouldRunAsServer, bool serverNotRunning);
    }
}
