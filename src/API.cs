/*
 * Static gateway to the game server for JSON HTTP requests and one WebSocket connection. createObj
 * must run before any other member, because it builds the shared HttpClient and WebSocket that the
 * rest use. Login and registration flow through callController into getAPIResponseMessage. That
 * method builds the URI, serializes the request object, sends it through getResponse and a verb
 * helper, and deserializes the reply into the same type for the callback. IO and HTTP failures
 * reach the callback as the type's default value instead of as exceptions.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using Assets.common.API;
using AURORS_kernel;
using System.Net.Http;
using UnityEngine;
using System.Net.Http.Headers;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

internal static class API
{
    private static string webSocketProtocol = "ws";
    private static string baseProtocol = "http";
    /// <summary>
    /// GAME_HOST overrides the built-in host and port, which both HTTP and WebSocket URIs use.
    /// </summary>
    private static string baseUri = Environment.GetEnvironmentVariable("GAME_HOST") ?? "game-host.example:2409";
    private static string suffixUri = "api";
    private static string mediaType = "application/json";
    private static Encoding encoding = Encoding.UTF8;

    private const string webSocketControllerName = @"game";
    private const string autorizationControllerName = @"autorisation";
    private const string registrationControllerName = @"registration";

    private static HttpClient client;
    private static WebSocket webSocket = null;

    public static void createObj()
    {
        // Process-wide handler that accepts a certificate only when there are no SSL policy
        // errors; each createObj call adds another handler.
        ServicePointManager.ServerCertificateValidationCallback +=
            (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
        client = new HttpClient();
        client.BaseAddress = new Uri($"{baseProtocol}://{baseUri}");
        client.DefaultRequestHeaders.Accept.Clear();
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
        webSocket = new WebSocket();
    }

    public static void SetWebSocketCallBack(WebSocketCallBacks webSocketCallBacks) {
        webSocket.SetCallbacks(webSocketCallBacks);
    }

    /// <summary>
    /// async void, so callers cannot await it; the outcome arrives only through onConnectCallback.
    /// </summary>
    public static async void connectWebSocket(FUNC_VOID_BOOLEAN onConnectCallback)
    {
        string requestUri = getUpdateRequestUri(webSocketControllerName, true);
        await webSocket.Connent(requestUri, onConnectCallback);
    }

    public static async void SendWebSocket(string message)
    {
        await webSocket.Send(message);
    }

    public static async void CloseWebSocket()
    {
        await webSocket.Close();
    }

    /// <summary>
    /// Request and reply share one type: the callback receives the server's answer deserialized as
    /// ClassNameCallback.
    /// </summary>
    public static void callAutorisation<ClassNameCallback>(ClassNameCallback content, FUNC_VOID_GENERIC<ClassNameCallback> callback)
    {
        callController<ClassNameCallback>(autorizationControllerName, APIRequesType.POST, content, callback);
    }

    public static void callRegistration<ClassNameCallback>(ClassNameCallback content, FUNC_VOID_GENERIC<ClassNameCallback> callback)
    {
        callController<ClassNameCallback>(registrationControllerName, APIRequesType.POST, content, callback);
    }

    private static async void callController<ClassNameCallback>(string requestUri, APIRequesType type, FUNC_VOID_GENERIC<ClassNameCallback> callback)
    {
        await getAPIResponseMessage<ClassNameCallback>(requestUri, type, default, callback);
    }

    private static async void callController<ClassNameCallback>(string requestUri, APIRequesType type, ClassNameCallback content, FUNC_VOID_GENERIC<ClassNameCallback> callback)
    {
        await getAPIResponseMessage<ClassNameCallback>(requestUri, type, content, callback);
    }

    private static string getUpdateRequestUri(string requestUri, bool isWebSockedUri)
    {
        string protocol = isWebSockedUri ? webSocketProtocol : baseProtocol;
        return $"{protocol}://{baseUri}/{suffixUri}/{requestUri}";
    }

    private static async Task getAPIResponseMessage<ClassNameCallback>(
        string requestUri, APIRequesType type, ClassNameCallback content, FUNC_VOID_GENERIC<ClassNameCallback> callback
    ) {
        string updateRequestUri = getUpdateRequestUri(requestUri, false);
        string serializeContent = JSON.serialize(content);
        HttpResponseMessage responseMessage = await getResponse(updateRequestUri, type, serializeContent);

        try
        {
            // These checks send a failed or bodiless reply to the catch below instead of
            // deserializing it.
            responseMessage.EnsureSuccessStatusCode();

            if (responseMessage.Content == null)
            {
                throw new HttpRequestException();
            }

            ClassNameCallback responceObj = JSON.deserialize<ClassNameCallback>(responseMessage.Content.ReadAsStringAsync().Result);
            callback.Invoke(responceObj);
        }
        catch (Exception e) when (e is IOException || e is HttpRequestException)
        {
            // Only IO and HTTP failures are handled here. The callback gets default, which is null
            // for reference types, and both the login and registration callbacks return early on
            // null.
            Debug.Log(e);
            callback.Invoke(default);
        }
    }

    private static async Task<HttpResponseMessage> getResponse(string requestUri, APIRequesType type, string content)
    {
        // A null or empty payload sends no body; otherwise the body is UTF-8 JSON with the
        // application/json media type.
        HttpContent stringContent = String.IsNullOrEmpty(content) ? null : new StringContent(content, encoding, mediaType);

        try
        {
            // GET and DELETE send no content.
            HttpResponseMessage result = type == APIRequesType.GET
                ? await GET(requestUri)
                : type == APIRequesType.POST
                    ? await POST(requestUri, stringContent)
                    : type == APIRequesType.PUT
                        ? await PUT(requestUri, stringContent)
                        : type == APIRequesType.DELETE
                            ? await DELETE(requestUri)
                            : null;

            result.EnsureSuccessStatusCode();

            // EnsureSuccessStatusCode passes any 2xx, but only 200 is returned; a 204, for
            // example, throws here and is logged below.
            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result;
            }

            throw new HttpRequestException();
        }
        catch (Exception e) when (e is IOException || e is HttpRequestException)
        {
            Debug.Log(e);
            // An empty message replaces the failure, so getAPIResponseMessage always has an object
            // to inspect.
            return new HttpResponseMessage();
        }
    }

    private static async Task<HttpResponseMessage> GET(string requestUri)
    {
        return await client.GetAsync(requestUri);
    }

    private static async Task<HttpResponseMessage> POST(string requestUri, HttpContent stringContent)
    {
        return await client.PostAsync(requestUri, stringContent);
    }

    private static async Task<HttpResponseMessage> PUT(string requestUri, HttpContent stringContent)
    {
        return await client.PutAsync(requestUri, stringContent);
    }

    private static async Task<HttpResponseMessage> DELETE(string requestUri)
    {
        return await client.DeleteAsync(requestUri);
    }
}
