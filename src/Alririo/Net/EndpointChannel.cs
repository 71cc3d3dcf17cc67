/*
 * Abstract channel to one endpoint. It sends requests through a client made by the factory and
 * publishes two streams: an online flag and the results of ping operations. Retry and online
 * tracking are left to subclasses through ProcessResponse. Upload builds the raw response stream
 * with GetResponse, which goes through the overridable Upload hook, then hands that stream to
 * ProcessResponse. Polled runs a self-rescheduling ping loop whose interval depends on the last
 * outcome, and restarts that loop after uploads. PolledWithTimeout adds a timeout to every upload.
 * SetOnline and OnNext feed the shared subjects behind OnlineState and PingStream.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Alririo.Diagnostics;
using Alririo.Net.NetworkInformation;
using Alririo.Reactive;
using Alririo.Reactive.Linq;

namespace Alririo.Net
{
    public abstract class EndpointChannel : IEndpointChannel, IDisposable
    {
        private readonly IEndpointClient client;

        /// <summary>
        /// Starts at null, meaning not yet known. A BehaviorSubject hands its latest value to each
        /// new subscriber, and OnlineState drops consecutive repeats.
        /// </summary>
        private readonly ISubject<bool?> onlineSubject = new BehaviorSubject<bool?>(null);
        /// <summary>
        /// Replays only the most recent ping result to late subscribers, and delivers notifications
        /// on the task pool.
        /// </summary>
        private readonly ISubject<IPingOp> pingSubject = new ReplaySubject<IPingOp>(1, TaskPoolScheduler.Default);

        protected EndpointChannel(IEndpoint endpoint, IEndpointClientFactory factory)
        {
            // A null factory falls back to the default. The client is created once and used for
            // every request of this channel.
            factory = factory ?? EndpointClientFactory.Default;
            Endpoint = endpoint;
            client = factory.CreateClient();
        }

        public IObservable<IResponse> Upload(Func<IRequest> requestFactory, bool retryOnError, IScheduler scheduler)
        {
            scheduler = scheduler ?? TaskPoolScheduler.Default;
            // The scheduler is passed to ProcessResponse, where subclasses use it for Debounce and
            // retry delays.
            var operation = GetResponse(requestFactory);
            return ProcessResponse(operation, retryOnError, scheduler);
        }        

        public IEndpoint Endpoint { get; }

        public IObservable<bool?> OnlineState => onlineSubject.DistinctUntilChanged();

        public IObservable<IPingOp> PingStream => pingSubject.AsObservable();

        public abstract void Dispose();

        public IObservable<IPingOp> Ping(ITimeService timeService, IScheduler scheduler)
        {
            scheduler = scheduler ?? TaskPoolScheduler.Default;
            // op is assigned only when the request factory runs. The Select and Catch below read
            // it, so they rely on the factory having run first.
            IPingOp op = null;
            var response = Upload(() =>
            {
                op = Endpoint.CreatePingOp(timeService);
                return op.CreateRequest();
            }, false, scheduler);

            // Catch turns errors into a result op, so the returned stream yields a value instead
            // of failing. retryOnError is false, so Upload does not retry non-business errors.
            return response.Select(r =>
            {
                return OnNext(op.SetResponse(r));
            }).Catch((Exception e) =>
            {
                // The exception is first mapped to the endpoint's business error, and that mapped
                // error decides the online flag, since a business error means the server answered.
                var businessError = Endpoint.ToBusinessError(e);
                var online = Endpoint.IsBusinessError(businessError);
                return Observable.Return(OnNext(op.SetError(businessError, online)));
            });
        }

        public override string ToString()
        {
            return Endpoint.ToString();
        }

        protected IObservable<IResponse> GetResponse(Func<IRequest> requestFactory)
        {
            return Upload(client, requestFactory);
        }

        /// <summary>
        /// Overridable hook around the client call; PolledWithTimeout wraps it with a timeout.
        /// </summary>
        protected virtual IObservable<IResponse> Upload(IEndpointClient client, Func<IRequest> requestFactory)
        {
            return client.Upload(Endpoint.Url, requestFactory);
        }

        protected abstract IObservable<IResponse> ProcessResponse(IObservable<IResponse> responseS, bool retryOnError, IScheduler scheduler);

        /// <summary>
        /// Publishes to PingStream and returns the same op so it can be used inline in Select.
        /// </summary>
        protected IPingOp OnNext(IPingOp value)
        {
            pingSubject.OnNext(value);
            return value;
        }

        protected void SetOnline(bool online)
        {
            onlineSubject.OnNext(online);
        }

        internal class Notified : EndpointChannel
        {
            /// <summary>
            /// Holds the ping subscription started in the constructor and released in Dispose.
            /// </summary>
            private readonly SingleAssignmentDisposable disposable = new SingleAssignmentDisposable();

            public Notified(IEndpoint endpoint, IEndpointClientFactory factory) : base(endpoint, factory)
            {
                TraceMT.WriteLine($"#### EndpointChannel.Notified({endpoint})");
                disposable.Disposable = Pings().Subscribe();
            }

            public override void Dispose()
            {
                disposable.Dispose();
            }

            protected override IObservable<IResponse> ProcessResponse(IObservable<IResponse> responseS,
                bool retryOnError, IScheduler scheduler)
            {
                // Runs the response through Debounce (count 2, period 200 ms) and then marks the
                // channel online on each response. Errors left after Debounce go to ProcessError.
                return responseS.Debounce(Endpoint, scheduler)
                    .Do(_ => SetOnline(true))
                    .Catch((Exception e) => ProcessError(responseS, retryOnError, scheduler, e));
            }

            private IObservable<IPingOp> Pings()
            {
                return Observable.Merge(NetworkChanged, TimeChanged)
                    .Throttle(TimeSpan.FromMilliseconds(200))
                    .StartWith(Unit.Default)
                    .SelectMany(_ => Ping());
            }

            private IObservable<Unit> NetworkChanged =>
                ObservableNetworkChange.NetworkAddress(TaskPoolScheduler.Default).Trace("System.NetworkChanged");

            private IObservable<Unit> TimeChanged =>
                throw new NotSupportedException();

            /// <summary>
            /// A business error proves the server is reachable, so the channel is marked online and
            /// the error is passed on. Any other error marks the channel offline. With
            /// retryOnError, the whole pipeline is then resubscribed through StartWhenOnline once
            /// the channel reports online again.
            /// </summary>
            private IObservable<IResponse> ProcessError(IObservable<IResponse> operation, bool retryOnError,
                IScheduler scheduler, Exception e)
            {
                if (Endpoint.IsBusinessError(e))
                {
                    SetOnline(true);
                }
                else
                {
                    SetOnline(false);
                    if (retryOnError)
                        return this.StartWhenOnline(ProcessResponse(operation, retryOnError, scheduler));
                }
                return Observable.Throw<IResponse>(e);
            }

            /// <summary>
            /// Unlike the public Ping, this one sets the online flag directly from each result.
            /// </summary>
            private IObservable<IPingOp> Ping()
            {
                IPingOp op = null;
                return GetResponse(() =>
                        {
                            op = Endpoint.CreatePingOp(TimeService.Local);
                            return op.CreateRequest();
                        })
                        .Select(r =>
                        {
                            SetOnline(true);
                            return OnNext(op.SetResponse(r));
                        })
                        .Catch((Exception e) =>
                        {
                            var businessError = Endpoint.ToBusinessError(e);
                            var online = Endpoint.IsBusinessError(e);
                            SetOnline(online);
                            return Observable.Return(OnNext(op.SetError(businessError, online)));
                        });
            }
        }

        internal class Polled : EndpointChannel
        {
            /// <summary>
            /// Poll intervals are ten minutes while online and one minute while offline, each
            /// passed through DebugAware.
            /// </summary>
            private static readonly TimeSpan OnlinePollPeriod = TimeSpan.FromMinutes(10).DebugAware();
            private static readonly TimeSpan OfflinePollPeriod = TimeSpan.FromMinutes(1).DebugAware();
            /// <summary>
            /// Assigning a new Disposable disposes the previous one, so at most one polling loop
            /// runs at a time.
            /// </summary>
            private readonly SerialDisposable pollingSubscription = new SerialDisposable();

            public Polled(IEndpoint endpoint, IEndpointClientFactory factory) : base(endpoint, factory)
            {
                // Zero delay sends the first ping right away.
                StartPolling(TimeSpan.Zero);
            }

            public override void Dispose()
            {
                pollingSubscription.Dispose();
            }

            protected override IObservable<IResponse> ProcessResponse(IObservable<IResponse> responseS,
                bool retryOnError, IScheduler scheduler)
            {
                // Any response stops the current poll loop. After Debounce lets a response
                // through, a fresh loop starts with the online delay, so the next poll comes one
                // online period after a successful upload.
                return responseS.Do(_ =>
                    {
                        StopPolling();
                    })
                    .Debounce(Endpoint, scheduler)
                    .Do(_ =>
                    {
                        SetOnlineAndStartPolling();
                    })
                    .Catch((Exception e) => ProcessError(responseS, retryOnError, scheduler, e));
            }

            private IObservable<IResponse> ProcessError(IObservable<IResponse> responseS, bool retryOnError,
                IScheduler scheduler, Exception e)
            {
                // A business error means the server is reachable, so the channel is set online and
                // polling restarts. Other errors set it offline. With retryOnError, the request is
                // retried through RetryWithBackoffStrategy_ with one-minute waits; otherwise
                // polling restarts at the offline interval. In both cases the error is then
                // rethrown.
                if (Endpoint.IsBusinessError(e))
                {
                    SetOnlineAndStartPolling();
                }
                else
                {
                    SetOnline(false);

                    if (retryOnError)
                    {
                        return responseS.RetryWithBackoffStrategy_(Endpoint.ToBusinessError, Endpoint.IsBusinessError,
                            _ => OfflinePollPeriod, scheduler);
                    }

                    StartPolling(OfflinePollPeriod);
                }

                return Observable.Throw<IResponse>(e);
            }

            private void SetOnlineAndStartPolling()
            {
                SetOnline(true);
                StartPolling(OnlinePollPeriod);
            }

            /// <summary>
            /// delay is shared by every repetition. Defer builds a new Ping each round that waits
            /// delay.Value, and that Ping updates delay from its outcome. Start at zero and
            /// succeed, and the next round waits 10 minutes; a non-business failure makes the next
            /// wait 1 minute. Ping does not fail because of its Catch, so Repeat keeps looping
            /// until the subscription is replaced or disposed.
            /// </summary>
            private void StartPolling(TimeSpan initialDelay)
            {
                var delay = Ref.Create(initialDelay);
                pollingSubscription.Disposable = Observable.Defer(() => Ping(delay)).Repeat().Subscribe();
            }

            private void StopPolling()
            {
                // Replacing the subscription with Disposable.Empty disposes the running loop
                // without starting another.
                pollingSubscription.Disposable = Disposable.Empty;
            }

            private IObservable<IPingOp> Ping(Ref<TimeSpan> delay)
            {
                IPingOp op = null;
                return GetResponse(() =>
                            {
                                op = Endpoint.CreatePingOp(TimeService.Local);
                                return op.CreateRequest();
                            })
                            .DelaySubscription(delay.Value, TaskPoolScheduler.Default)
                            .Select(r =>
                            {
                                SetOnline(true);
                                delay.Value = OnlinePollPeriod;
                                return OnNext(op.SetResponse(r));
                            })
                            .Catch((Exception e) =>
                            {
                                var businessError = Endpoint.ToBusinessError(e);
                                var online = Endpoint.IsBusinessError(businessError);
                                // A business error still means the server answered, so the online
                                // interval is kept.
                                delay.Value = online ? OnlinePollPeriod : OfflinePollPeriod;
                                SetOnline(online);
                                return Observable.Return(OnNext(op.SetError(businessError, online)));
                            });
            }
        }

        internal class PolledWithTimeout : Polled
        {
            public PolledWithTimeout(IEndpoint endpoint, IEndpointClientFactory factory) : base(endpoint,
                factory)
            {}

            /// <summary>
            /// The timeout covers every upload, pings included. A stalled request therefore fails
            /// with a TimeoutException and goes through the same error handling as other failures.
            /// </summary>
            protected override IObservable<IResponse> Upload(IEndpointClient client, Func<IRequest> requestFactory)
            {
                return base.Upload(client, requestFactory).Timeout(Timeout);
            }

            private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30).DebugAware();
        }
    }
}
