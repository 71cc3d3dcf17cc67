// Stand-in for the consumer: the payroll application (Salaires, Lanralin) that the transmitter
// serves. It listens on 127.0.0.1 at the port given on its command line, prints each message the
// transmitter sends (its JSON content) and answers each one with an Ack paired to it: same entity
// id, source and target swapped.
//
//   stubs/Consumer/bin/Debug/net10.0/linux-x64/Consumer PORT
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Newtonsoft.Json.Linq;
using Quanotra.Swissdec.Consumer.Proto;

namespace Swissdec.Stubs.Consumer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server
            {
                Services = { Quanotra.Swissdec.Consumer.Proto.Consumer.BindService(new ConsumerService()) },
                Ports = { new ServerPort("127.0.0.1", int.Parse(args[0]), ServerCredentials.Insecure) },
            };
            server.Start();
            Console.WriteLine("Consumer listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class ConsumerService : Quanotra.Swissdec.Consumer.Proto.Consumer.ConsumerBase
    {
        public override async Task Connect(IAsyncStreamReader<Message> requestStream, IServerStreamWriter<Message> responseStream, ServerCallContext context)
        {
            while (await requestStream.MoveNext())
            {
                var content = requestStream.Current.Content;
                Console.WriteLine("Received: " + content);
                await responseStream.WriteAsync(new Message { Content = Ack(JObject.Parse(content)).ToString() });
            }
        }

        /// <summary>
        /// The same message kind carrying an Ack: "KleMessage[ConsumerClientStarted]" gives
        /// "KleMessage[Ack]", and a full name "Ns.KleMessage`1[[Ns.View, asm]], asm" gives
        /// "Ns.KleMessage`1[[Quanotra.Swissdec.Consumer.Ack, asm]], asm".
        /// </summary>
        private static JObject Ack(JObject message) => new JObject
        {
            ["$type"] = Regex.Replace(Regex.Replace((string)message["$type"],
                @"^(?<type>[^\[]+`\d+)\[\[.*\]\], (?<assembly>[^,\]]+)$", "${type}[[Quanotra.Swissdec.Consumer.Ack, ${assembly}]], ${assembly}"),
                @"^(?<type>[^\[`]+)\[.*\]$", "${type}[Ack]"),
            ["SourceId"] = message["TargetId"],
            ["TargetId"] = message["SourceId"],
            ["Payload"] = new JObject(),
            ["EntityId"] = message["EntityId"],
        };
    }
}
