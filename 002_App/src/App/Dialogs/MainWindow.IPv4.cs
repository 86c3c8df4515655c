using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Extensions;
using LTRData.Extensions.Formatting;
using MessageBox = System.Windows.MessageBox;
namespace App.Dialogs
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Broadcasts one empty descriptor as a probe, then takes replies until the window's
        /// closing token is cancelled.
        /// </summary>
        private async void DiscoverNetworkImages()
        {
            CancellationToken cancelToken = closingCancellation.Token;
            try
            {
                var descriptor = new ProxyDiskDescriptor(0L, null, default);
                // The buffer is exactly one ProxyDiskDescriptor long, so the probe and every reply
                // share the same size and buffer.
                byte[] receiveBuffer = MemoryMarshal.AsBytes(MemoryMarshal.CreateReadOnlySpan(ref descriptor, 1)).ToArray();

                using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, 1);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                // Replies are expected on the fixed port 9001; if it is already bound, this throws
                // and the error is reported below.
                socket.Bind(new IPEndPoint(IPAddress.Any, 9001));

                await socket.SendToAsync(receiveBuffer, new IPEndPoint(IPAddress.Broadcast, 9000), cancelToken);

                var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);

                while (!cancelToken.IsCancellationRequested)
                {
                    SocketReceiveFromResult received = await socket.ReceiveFromAsync(receiveBuffer, remoteEndPoint, cancelToken);

                    // A shorter datagram cannot hold a full descriptor, so it is skipped after a
                    // 4-second pause.
                    if (received.ReceivedBytes < receiveBuffer.Length)
                    {
                        await Task.Delay(4000);
                        continue;
                    }

                    descriptor = MemoryMarshal.Read<ProxyDiskDescriptor>(receiveBuffer);

                    // Disks of 1048576 bytes (1024 * 1024, 1 MiB) or less are ignored along with
                    // invalid descriptors.
                    if (!descriptor.IsValid() || descriptor.DiskSize <= 1048576L)
                    {
                        await Task.Delay(4000);
                        continue;
                    }

                    var sender = (IPEndPoint)received.RemoteEndPoint;

                    var message = $"{ResourceStrings.GetString(114943287)}{sender.Address}{ResourceStrings.GetString(114943339)}{descriptor.ImageName}{ResourceStrings.GetString(114943309)}{SizeFormatting.FormatBytes(descriptor.DiskSize)}{ResourceStrings.GetString(114943303)}";

                    // The modal prompt holds up the loop, so later replies wait in the socket
                    // until the user answers.
                    var answer = MessageBox.Show(this, message, ResourceStrings.GetString(114895891), MessageBoxButton.YesNo, MessageBoxImage.Information);

                    if (answer == MessageBoxResult.Yes)
                    {
                        await MountRemoteProxyAsync(sender);
                    }
                }
            }
            catch (Exception ex)
            {
                // Closing the window cancels the token and ends the pending receive with an
                // exception, which is not reported.
                if (!cancelToken.IsCancellationRequested)
                {
                    var message = ResourceStrings.GetString(114943315) + ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLogFileAsync(message, default(CancellationToken));
                }
            }
        }
    }
}
