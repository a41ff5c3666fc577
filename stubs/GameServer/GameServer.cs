// Stand-in for the game's server: registration, sign-in and an echoing web socket, on loopback, players kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AURORS_kernel;
using AURORS_kernel.JSONClasses;

public static class GameServer
{
    public static string clientVersion = "2fZavFrIhXAk";
    private static Dictionary<string, AUTORIZATION> players = new Dictionary<string, AUTORIZATION>();
    private static HttpListener listener;

    public static void Main(string[] args)
    {
        clientVersion = args.Length > 1 ? args[1] : clientVersion;
        start(args.Length > 0 ? int.Parse(args[0]) : 2409);
        Console.WriteLine("The game server stand-in listens on localhost, port {0}", args.Length > 0 ? args[0] : "2409");
        Thread.Sleep(Timeout.Infinite);
    }

    public static void start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add(String.Format("http://localhost:{0}/", port));
        listener.Start();
        Task.Run(() => listen(listener));
    }

    public static void stop()
    {
        listener.Close();
    }

    private static async Task listen(HttpListener current)
    {
        while (current.IsListening)
        {
            try
            {
                answer(await current.GetContextAsync());
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                return;
            }
        }
    }

    private static async void answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;

        if (path == "/api/game" && context.Request.IsWebSocketRequest)
        {
            await echo((await context.AcceptWebSocketAsync(null)).WebSocket);
            return;
        }

        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        object responce = path == "/api/registration"
            ? register(JSON.deserialize<REGISTRATION>(body))
            : path == "/api/autorisation" ? signIn(JSON.deserialize<AUTORIZATION>(body)) : null;
        context.Response.StatusCode = responce == null ? 404 : 200;
        context.Response.ContentType = "application/json";
        context.Response.Close(Encoding.UTF8.GetBytes(JSON.serialize(responce)), false);
    }

    private static REGISTRATION register(REGISTRATION registration)
    {
        lock (players)
        {
            if (players.ContainsKey(registration.login))
            {
                return new REGISTRATION { message = createMessage(MESSAGE_TYPE.WARNING, "duplicate login") };
            }

            players[registration.login] = new AUTORIZATION
            {
                login = registration.login,
                password = registration.password,
                userInfo = new USER_INFO { guid = Guid.NewGuid() }
            };
            return new REGISTRATION { message = createMessage(MESSAGE_TYPE.OK, "registered") };
        }
    }

    private static AUTORIZATION signIn(AUTORIZATION autorization)
    {
        lock (players)
        {
            if (autorization.version != clientVersion)
            {
                return new AUTORIZATION { message = createMessage(MESSAGE_TYPE.WARNING, "version") };
            }

            if (!players.TryGetValue(autorization.login, out AUTORIZATION player) || player.password != autorization.password)
            {
                return new AUTORIZATION { message = createMessage(MESSAGE_TYPE.WARNING, "wrong login or password") };
            }

            return new AUTORIZATION { message = createMessage(MESSAGE_TYPE.OK, "signed in"), userInfo = player.userInfo };
        }
    }

    private static MESSAGE createMessage(MESSAGE_TYPE type, string description)
    {
        return new MESSAGE { type = type, description = description };
    }

    private static async Task echo(WebSocket socket)
    {
        byte[] buffer = new byte[4096];
        WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);

        while (result.MessageType != WebSocketMessageType.Close)
        {
            await socket.SendAsync(new ArraySegment<byte>(buffer, 0, result.Count), result.MessageType, result.EndOfMessage, CancellationToken.None);
            result = await socket.ReceiveAsync(buffer, CancellationToken.None);
        }

        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
    }
}
