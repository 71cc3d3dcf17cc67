using System;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Alririo.Net.NetworkInformation
{
    /// <summary>
    /// For detecting network changes, the only really solid solution is to write a global event that is 
    /// raised anytime the network changes. You would simply register an event listener to that event, 
    /// and that event would be raised on every IP address change, DNS change and gateway change in the system.
    /// 
    /// .NET provides several events in the System.Net.NetworkInformation that can be valuable, but these are
    /// merely a partial solution. The NetworkAddressChanged event is fired when an IP address for a machine changes.
    /// This is really helpful to determine changes in network settings of the machine. 
    /// The NetworkAvailabilityChanged event fires when the machine connects/disconnects from a network. 
    /// 
    /// It is not actually checking if that network has connectivity. Internet access can still exist without this
    /// event firing. Conversely, this event is raised if the network cable is unplugged and there is no IP address
    /// change as a result.
    /// </summary>

    public static class ObservableNetworkChange
    {
        public static IObservable<Boolean> NetworkAvailability(IScheduler scheduler = null)
        {
            return

            (

                scheduler == null
         
                ? Observable.FromEventPattern<NetworkAvailabilityChangedEventHandler, NetworkAvailabilityEventArgs>
                    (
                        eh => NetworkChange.NetworkAvailabilityChanged += eh,
                        eh => NetworkChange.NetworkAvailabilityChanged -= eh
                    )

                : Observable.FromEventPattern<NetworkAvailabilityChangedEventHandler, NetworkAvailabilityEventArgs>
                    (
                        eh => NetworkChange.NetworkAvailabilityChanged += eh,
                        eh => NetworkChange.NetworkAvailabilityChanged -= eh,
                        scheduler
                    )

            )

            .Select(_ => NetworkInterface.GetIsNetworkAvailable())

            // Prepend current state.

            .Publish(NetworkInterface.GetIsNetworkAvailable())

            .RefCount()

            .DistinctUntilChanged();
        }

        public static IObservable<Unit> NetworkAddress(IScheduler scheduler = null)
        {
            // NOTE (ORDER): DistinctUntilChanged() must be applied after RefCount().

            // SEE (1): https://stackoverflow.com/questions/25202025/reactive-extensions-and-fromeventpattern
            
            return 

            (
                scheduler == null

                ? Observable.FromEventPattern<NetworkAddressChangedEventHandler, EventArgs>
                    (
                        eh => NetworkChange.NetworkAddressChanged += eh,
                        eh => NetworkChange.NetworkAddressChanged -= eh
                    )

                : Observable.FromEventPattern<NetworkAddressChangedEventHandler, EventArgs>
                    (
                        eh => NetworkChange.NetworkAddressChanged += eh,
                        eh => NetworkChange.NetworkAddressChanged -= eh,
                        scheduler
                    )
            )
            
            .Select(_ => Unit.Default)

            // Publish/RefCount combination allows upstream to unsubscribe from event if not further downstream subscribers.

            .Publish(Unit.Default)

            .RefCount();
        }

        public static IObservable<NetworkInterface[]> NetworkInterfaces(IScheduler scheduler = null)
        {
            return

            (

                scheduler == null

                ? Observable.FromEventPattern<NetworkAddressChangedEventHandler, EventArgs>
                    (
                        eh => NetworkChange.NetworkAddressChanged += eh,
                        eh => NetworkChange.NetworkAddressChanged -= eh
                    )

                : Observable.FromEventPattern<NetworkAddressChangedEventHandler, EventArgs>
                    (
                        eh => NetworkChange.NetworkAddressChanged += eh,
                        eh => NetworkChange.NetworkAddressChanged -= eh,
                        scheduler
                    )

            )

            .Select(_ => NetworkInterface.GetAllNetworkInterfaces())

            .Publish(NetworkInterface.GetAllNetworkInterfaces())

            .RefCount();
        }
    }
}
