/*
 * Notification messages for the stages of running a named command: started, completed, executed,
 * failed and rolled back. Each one carries the command name. The failure and rollback messages
 * also wrap the caught exception in an Error built at construction, so subscribers receive that
 * wrapper instead of the raw exception.
 */
using Alririo;
using System;

namespace Mibelio.Api
{
    public class CommandStarted : INotification
    {
        public CommandStarted(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class CommandCompleted : INotification
    {
        public CommandCompleted(string name)
        {
            Name = name;
        }


        public string Name { get; }
    }

    public class CommandError : INotification
    {
        public CommandError(string name, Exception e)
        {
            Name = name;
            Error = new Error(e, false);
        }

        public string Name { get; }

        public Error Error { get; }
    }

    public class CommandExecuted : INotification
    {
        public CommandExecuted(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class RollbackExecuted : INotification
    {
        public RollbackExecuted(string name, Exception e)
        {
            Name = name;
            Error = new Error(e, false);
        }

        public string Name { get; }

        public Error Error { get; }
    }
}
