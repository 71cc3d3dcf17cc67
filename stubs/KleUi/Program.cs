// Stand-in for the KLE UI: the program `swissdec kle ui` starts for a KLE cabinet. It connects to
// the transmitter at the address it is given, runs one KLE query on the cabinet through the
// transmitter's dispatcher (as `swissdec kle QUERY --cab=CABINET` would), prints the events that
// come back (the query result among them) and exits.
//
//   stubs/KleUi/bin/Debug/net10.0/linux-x64/KleUi TRANSMITTER-URI CABINET [QUERY]
// QUERY defaults to GetPersonSummaries.
using System;
using System.IO;
using System.Threading.Tasks;
using Grpc.Core;
using Quanotra.Swissdec.Transmitter.Proto;

namespace Swissdec.Stubs.KleUi
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var transmitter = new Uri(args[0]);
            var cabinet = args[1];
            var query = args.Length > 2 ? args[2] : "GetPersonSummaries";
            var channel = new Channel(transmitter.Host, transmitter.Port, ChannelCredentials.Insecure);
            var client = new CommandDispatcher.CommandDispatcherClient(channel);
            var request = new CommandRequest
            {
                SourceId = "kle-ui",
                CommandId = Guid.NewGuid().ToString("N"),
                CurrentWorkingDirectory = Directory.GetCurrentDirectory(),
                Args = { "kle", query, "--cab=" + cabinet },
            };

            var exitCode = 0;
            using (var call = client.Dispatch(request))
            {
                while (await call.ResponseStream.MoveNext())
                {
                    var evt = call.ResponseStream.Current;
                    Console.WriteLine($"KLE UI: {evt.Message}");
                    if (evt.EventType == EventType.CommandError)
                        exitCode = 1;
                    if (evt.EventType == EventType.CommandCompleted || evt.EventType == EventType.CommandError || evt.EventType == EventType.ClientReleased || evt.EventType == EventType.TransmitterExiting)
                        break;
                }
            }
            await channel.ShutdownAsync();
            return exitCode;
        }
    }
}
