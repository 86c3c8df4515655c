/*
 * Removes every device on the mounter's adapter in two stages, rescans the adapter's bus, and
 * finds disk images that servers announce over IPv6 link-local multicast. RunSetupSequence runs a
 * non-forced removal behind a wait notice and then a forced removal, both on the thread pool, and
 * signals a list refresh after each stage. DiscoverNetworkImages uses the window's cancellation
 * source. It sends one request on each local IPv6 interface and joins the matching multicast
 * groups. It then receives announcements until the token is cancelled, asks the user about each
 * accepted one and mounts from the sender on Yes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Devio;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.IO.Net;
using LTRData.Extensions.Formatting;
using LorreVan.Utils.Mounter;

namespace App.Dialogs
{
    /// <summary>
    /// Image Mounter GUI main window
    /// </summary>
    public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Runs the preparation step while a wait notice is shown, lets the
        /// user decide whether to go on after a failure, then runs the
        /// completion step and reloads mount options.
        /// </summary>
        private async void RunSetupSequence()
        {
            try
            {
                // The wait notice is disposed when this try block is left, so it closes before the
                // failure question in the catch appears.
                try
                {
                    using AsyncMessageBox messageBox = new(this, ResourceStrings.GetString(114904769));
                    await Task.Run(() => RunPreparationTask());
                }
                catch (Exception ex)
                {
                    DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex));
                    // No is the default button. Any answer other than Yes skips the forced stage
                    // and ends the sequence, though the finally block still signals a refresh.
                    if (MessageBox.Show(this, ResourceStrings.GetString(114926620) + ex.JoinMessages() + ResourceStrings.GetString(114926762), ex.GetBaseException().GetType().Name, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
            }
            finally
            {
                // Runs whether the first stage succeeded, failed and was accepted, or ended the
                // sequence.
                SignalListRefresh();
            }

            try
            {
                try
                {
                    // Reached after the first stage succeeds or the user answers Yes. Mount
                    // options reload only if the forced removal finishes without an exception.
                    await Task.Run(() => RunCompletionTask());
                    MountOptions.Reload();
                }
                catch (Exception ex)
                {
                    string message = ResourceStrings.GetString(114926822) + ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLog(message);
                    _ = MessageBox.Show(this, message, ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            finally
            {
                SignalListRefresh();
            }
        }

        /// <summary>
        /// Refreshes the list of mounted devices and then updates controls.
        /// </summary>
        private async void RefreshDeviceListAndControls()
        {
            await RescanAndReloadAsync();
        }

        // Step one removes all the adapter's disks safely; step two, once the user chose to go on,
        // removes the rest by force.
        private static void RunPreparationTask()
        {
            // Passes force false for each device on the adapter.
            RemoveAdapterDevices(false);
        }

        private static void RunCompletionTask()
        {
            RemoveAdapterDevices(true);
        }

        private static void RemoveAdapterDevices(bool force)
        {
            // Each call reads the device list afresh, so the forced stage gets a new list rather
            // than the one the first stage used.
            foreach (uint deviceNumber in DiskMountTasks.GetAdapter().GetDeviceList())
            {
                // An exception here leaves the loop, so later devices in the list are not handled
                // in that stage.
                DiskMountTasks.RemoveDevice(deviceNumber, force);
            }
        }

        // The adapter's bus is scanned again; the list then reloads.
        private static Task RefreshDeviceListAsync(string devicePath)
        {
            // The rescan runs on the thread pool so that awaiting it does not block the window.
            return Task.Run(() => DiskMountTasks.GetAdapter().RescanBus());
        }

        /// <summary>
        /// Sends discovery requests to all IPv6 link-local networks and offers
        /// to mount disk images announced by servers that answer.
        /// </summary>
        private async void DiscoverNetworkImages()
        {
            // Read once, so cancelling the window's source ends both the sends and the receive
            // loop.
            CancellationToken cancellationToken = cancellationSource.Token;

            try
            {
                RemoteMountBroadcastMessage descriptor = new(0L, null, IMDPROXY_FLAGS.None);
                // The request is the raw bytes of an empty descriptor. The same buffer later
                // receives replies, so only datagrams that fill the whole buffer are parsed.
                byte[] buffer = descriptor.AsBytes().ToArray();

                using Socket socket = new(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);

                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, 1);
                // Listens on port 9001 on every IPv6 address, while requests go to port 9000.
                socket.Bind(new IPEndPoint(IPAddress.IPv6Any, 9001));

                List<IPAddress> multicastAddresses = [];

                foreach (IPAddress localAddress in IPSupport.EnumerateLocalIPv6Addresses())
                {
                    try
                    {
                        // ScopeId picks the outgoing interface and, on the next line, the
                        // all-nodes address for that link.
                        socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.MulticastInterface, (int)localAddress.ScopeId);
                        IPAddress multicastAddress = IPSupport.GetIPv6AllNodesLinkLocalMulticastAddress(localAddress.ScopeId);
                        // Added before sending, so this group is still joined below if the send to
                        // it fails.
                        multicastAddresses.Add(multicastAddress);
                        await socket.SendToAsync(buffer.AsMemory(), new IPEndPoint(multicastAddress, 9000), cancellationToken);
                    }
                    catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                    {
                        // A failure on one interface is logged and the loop moves on. Once
                        // cancellation is requested the exception is not caught here, and the
                        // outer handler drops it without logging.
                        string message = $"{ResourceStrings.GetString(114943374)}{localAddress}{ResourceStrings.GetString(114895999)}{ExceptionFormatter.Format(ex)}";
                        DiskMountTasks.WriteLogFileAsync(message, default);
                    }
                }

                // The sender's real endpoint comes from the receive result, not from this value.
                IPEndPoint receiveEndPoint = new(IPAddress.IPv6Any, 0);

                foreach (IPAddress multicastAddress in multicastAddresses)
                {
                    // Joining each group lets replies sent to those all-nodes addresses reach this
                    // socket.
                    IPv6MulticastOption membership = new(multicastAddress, multicastAddress.ScopeId);
                    socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.AddMembership, membership);
                }

                RemoteMountBroadcastMessage lastDescriptor = default;
                IPAddress lastAddress = null;

                while (!cancellationToken.IsCancellationRequested)
                {
                    SocketReceiveFromResult result = await socket.ReceiveFromAsync(buffer.AsMemory(), receiveEndPoint, cancellationToken);

                    // A short datagram is skipped after a 4000 ms pause.
                    if (result.ReceivedBytes < buffer.Length)
                    {
                        await Task.Delay(4000);
                        continue;
                    }

                    // Reinterprets the received bytes as the descriptor, so descriptor now holds
                    // the reply rather than the request.
                    descriptor = MemoryMarshal.Read<RemoteMountBroadcastMessage>(buffer);

                    IPEndPoint sender = (IPEndPoint)result.RemoteEndPoint;

                    // Images of 1048576 bytes (1 MiB) or less are ignored, and so is the same
                    // announcement again from another address than the last one.
                    if (!descriptor.SignatureOk
                        || descriptor.DiskSize <= 1048576L
                        || (descriptor == lastDescriptor && !sender.Address.Equals(lastAddress)))
                    {
                        await Task.Delay(4000);
                        continue;
                    }

                    // Only an announcement that passes the filter becomes the reference for the
                    // duplicate check.
                    lastDescriptor = descriptor;
                    lastAddress = sender.Address;

                    string question = $"{ResourceStrings.GetString(114943287)}{sender.Address}{ResourceStrings.GetString(114943339)}{descriptor.Model}{ResourceStrings.GetString(114943309)}{SizeFormatting.FormatBytes(descriptor.DiskSize)}{ResourceStrings.GetString(114943303)}";

                    if (MessageBox.Show(this, question, ResourceStrings.GetString(114895891), MessageBoxButton.YesNo, MessageBoxImage.Information) != MessageBoxResult.Yes)
                    {
                        // Declining goes straight back to receiving, without the 4-second pause.
                        continue;
                    }

                    // The loop waits for this mount to finish before it receives the next
                    // announcement.
                    await MountFromNetworkAsync(sender);
                }
            }
            catch (Exception ex)
            {
                // Cancellation arrives here as an exception from the pending receive or send and
                // ends discovery without logging.
                if (!cancellationToken.IsCancellationRequested)
                {
                    string message = ResourceStrings.GetString(114943315) + ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLogFileAsync(message, default);
                }
            }
        }
    }
}
