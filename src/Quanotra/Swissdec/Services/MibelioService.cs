using Alririo.Diagnostics;
using Alririo.Net;
using Mibelio.Api;
using Mibelio.Data;
using Mibelio.DataAccess;
using Mibelio.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Quanotra.Swissdec.Services
{
    /// <summary>
    /// The Mibelio KLE service of an open KLE cabinet: the cabinet folder's storage, the API on it,
    /// its views, and the transport that sends each outgoing request to the KLE endpoint and hands
    /// the reply back to the API.
    /// </summary>
    public class MibelioService : IDisposable
    {
        /// <summary>
        /// The names a user can give after kle: the API's commands and queries, without the two
        /// response parsers that only the transport calls.
        /// </summary>
        public static IEnumerable<string> GetSubcommands() => APICommunication.GetCommands()
            .Concat(APICommunication.GetQueries())
            .Except(new[] { nameof(Commands.ParseDeclarationResponse), nameof(Commands.ParseSynchronizeResponse) });

        public MibelioService(string folder, Uri endpoint, X509Certificate2 clientCertificate, X509Certificate2 serverCertificate)
        {
            this.endpoint = endpoint;
            this.clientCertificate = clientCertificate;
            this.serverCertificate = serverCertificate;

            var accessors = AccessorsFactory.CreateSQLite(folder);
            this.Api = new APICommunication(accessors, enableLifetimeManagement: true);
            this.Views = new ViewsManager(accessors);

            // Requests go out one at a time, in the order the API pushes them.
            this.disposable = new CompositeDisposable
            {
                this.Api.Commands.GetXmlRequests()
                    .Select(request => Observable.FromAsync(() => this.SendAsync(request)))
                    .Concat()
                    .Subscribe(),
                this.Api.GetNotifications()
                    .OfType<CommandExecuted>()
                    .Select(notification => ViewEvents.TryGetValue(notification.Name, out var evt) ? evt : (Event?)null)
                    .Where(evt => evt != null)
                    .Subscribe(evt => this.Views.OnEvent(evt.Value)),
                this.Views,
                this.Api,
                accessors,
                this.httpClient
            };
        }

        public APICommunication Api { get; }

        public ViewsManager Views { get; }

        public void Dispose()
        {
            this.disposable.Dispose();
        }

        /// <summary>
        /// Signs and encrypts the request, posts it, and runs the parser of its operation on the
        /// decrypted reply. A request that fails is traced; the incident keeps its sending state.
        /// </summary>
        private async Task SendAsync(XmlRequest request)
        {
            try
            {
                var signed = request.SignAndEncrypt(this.clientCertificate, this.serverCertificate, DateTimeOffset.Now);
                var content = new StringContent(signed.SoapData, Encoding.UTF8, "text/xml");
                content.Headers.Add("SOAPAction", request.Doc.Root.Name.LocalName);

                TraceMT.WriteLine("MibelioService: {0} {1} -> {2}", request.Operation, request.Doc.Root.Name.LocalName, this.endpoint);
                using var reply = await this.httpClient.PostAsync(this.endpoint, content);
                var response = signed.GenerateResponse(new Response(await reply.Content.ReadAsStringAsync()), this.clientCertificate, this.serverCertificate);

                this.Api.RunCommand(
                    request.Operation == XmlOperation.Declaration ? nameof(Commands.ParseDeclarationResponse) : nameof(Commands.ParseSynchronizeResponse),
                    (request, response));
            }
            catch (Exception e)
            {
                TraceMT.WriteLine("MibelioService: {0} to {1} failed: {2}", request.Operation, this.endpoint, e);
            }
        }

        private static readonly Dictionary<string, Event> ViewEvents = new Dictionary<string, Event>
        {
            { nameof(Commands.Save), Event.NewPerson },
            { nameof(Commands.ParseCompanySummary), Event.NewPerson },
            { nameof(Commands.ParseAnnualSalary), Event.NewPerson },
            { nameof(Commands.PrepareIncidentCase), Event.NewDeclaration },
            { nameof(Commands.SendPreparedIncidentCase), Event.NewDeclaration },
            { nameof(Commands.CancelPreparedIncidentCase), Event.NewDeclaration },
            { nameof(Commands.PrepareAndSendStories), Event.NewIncidentStory },
            { nameof(Commands.SendPreparedStories), Event.NewIncidentStory },
            { nameof(Commands.ParseDeclarationResponse), Event.NewStoryResponse },
            { nameof(Commands.ParseSynchronizeResponse), Event.NewStoryResponse },
            { nameof(Commands.SetStoriesAsRead), Event.KleStoryStatusUpdated },
        };

        private readonly Uri endpoint;
        private readonly X509Certificate2 clientCertificate;
        private readonly X509Certificate2 serverCertificate;
        private readonly HttpClient httpClient = new HttpClient();
        private readonly CompositeDisposable disposable;
    }
}
