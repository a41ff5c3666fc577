/*
 * Names the four HTTP methods a request can use.
 */
namespace Assets.common.API
{
    internal enum APIRequesType
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
