/*
 * Wraps ClientWebSocket: Connent opens a connection, reports success or failure through its
 * callback, then reads until the server closes. Each complete message is decoded as UTF-8 and
 * handed to onReceivedCallback; when reading ends, onCloseCallback gets whether the close was
 * normal. The callbacks field is read at each message, so SetCallbacks takes effect from the next
 * one.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AURORS_kernel;

namespace Assets.common.API
{
    internal class WebSocket
    {
        private ClientWebSocket socket;
        private WebSocketCallBacks callbacks = new WebSocketCallBacks();

        public void SetCallbacks(WebSocketCallBacks webSocketCallBacks)
        {
            callbacks = webSocketCallBacks;
        }

        public async Task Connent(string requestUri, FUNC_VOID_BOOLEAN onConnectCallback)
        {
            ClientWebSocket newSocket = new ClientWebSocket();
            // Stored before connecting so Send and Close use the newest socket, while receive
            // keeps its own reference to the one it reads.
            socket = newSocket;

            try
            {
                await newSocket.ConnectAsync(new Uri(requestUri), CancellationToken.None);
            }
            catch (WebSocketException)
            {
                // Only WebSocketException counts as failure here; any other exception, such as a
                // malformed address, ends the task with that exception.
                onConnectCallback.Invoke(false);
                return;
            }

            onConnectCallback.Invoke(true);
            await receive(newSocket);
        }

        private async Task receive(ClientWebSocket receivingSocket)
        {
            byte[] buffer = new byte[4096];
            MemoryStream message = new MemoryStream();

            try
            {
                WebSocketReceiveResult result = await receivingSocket.ReceiveAsync(buffer, CancellationToken.None);

                while (result.MessageType != WebSocketMessageType.Close)
                {
                    // Fragments gather until EndOfMessage, so a 10000-byte message arriving as
                    // 4096, 4096 and 1808 bytes is delivered once.
                    message.Write(buffer, 0, result.Count);

                    if (result.EndOfMessage)
                    {
                        callbacks.onReceivedCallback?.Invoke(Encoding.UTF8.GetString(message.ToArray()));
                        message.SetLength(0);
                    }

                    result = await receivingSocket.ReceiveAsync(buffer, CancellationToken.None);
                }
            }
            catch (WebSocketException)
            {
            }

            // Reached after a close message or a WebSocketException; an aborted connection has no
            // close status, which gives false.
            callbacks.onCloseCallback?.Invoke(receivingSocket.CloseStatus == WebSocketCloseStatus.NormalClosure);
        }

        public async Task Send(string message)
        {
            await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
        }

        public async Task Close()
        {
            await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
        }
    }
}
