/*
 * Sends one in-memory GET to ExampleController with command-line arguments as headers and prints
 * the status code and body. HttpClient wraps an HttpServer, so the request runs through Web API's
 * pipeline without a socket; the action echoes its bound values and model-state validity.
 */
using System;
using System.Net.Http;
using System.Web.Http;

[FromHeader]
public class Item
{
    public string Name { get; set; }
    public int Count { get; set; }
}

public class ExampleController : ApiController
{
    public object Get([FromHeader(Name = "X-Id")] int? id, [FromHeader(Name = "X-Tag")] string[] tags, Item item)
    {
        return new { id, tags, item, valid = ModelState.IsValid };
    }
}

/// <summary>
/// Hosts Web API in memory and sends one GET whose headers are the arguments, each "Name: value".
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var config = new HttpConfiguration();
        config.Routes.MapHttpRoute("api", "{controller}");
        var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/example");
        foreach (var arg in args)
        {
            // Splits at the first colon: "X-Id: 5" gives X-Id and 5; an argument with no colon
            // makes Substring throw.
            int colon = arg.IndexOf(':');
            request.Headers.Add(arg.Substring(0, colon), arg.Substring(colon + 1).Trim());
        }
        using (var client = new HttpClient(new HttpServer(config)))
        {
            var response = client.SendAsync(request).Result;
            Console.WriteLine((int)response.StatusCode);
            Console.WriteLine(response.Content.ReadAsStringAsync().Result);
        }
    }
}
