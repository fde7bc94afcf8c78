/*
 * Tests header binding by running TestController in an in-memory Web API host and reading the JSON
 * it echoes. Send adds the given headers to a GET whose query also carries id and X-Id, so getting
 * 5 from an X-Id header, not the query's 7, shows the header was bound. The action also reports
 * model-state validity and the attempted value recorded for X-Tag.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

[FromHeader]
public class Item
{
    public string Name { get; set; }
    public int Count { get; set; }
}

public class TestController : ApiController
{
    public object Get([FromHeader(Name = "X-Id")] int? id, [FromHeader(Name = "X-Tag")] string[] tags, Item item)
    {
        // Model state is read under the header name X-Tag rather than the parameter name tags; the
        // ?. leaves attempted null when no such entry exists.
        var tag = ModelState["X-Tag"];
        return new { id, tags, item, valid = ModelState.IsValid, attempted = tag?.Value.AttemptedValue };
    }
}

public class FromHeaderTests
{
    // Web API's own pipeline in memory; the query names X-Id too, and must not be used.
    private static JObject Send(params string[] headers)
    {
        var config = new HttpConfiguration();
        config.Routes.MapHttpRoute("api", "{controller}");
        var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/test?id=7&X-Id=7");
        foreach (var header in headers)
        {
            // Splits on every colon, so only text up to a second colon becomes the value.
            var parts = header.Split(':');
            request.Headers.Add(parts[0], parts[1].Trim());
        }
        using (var client = new HttpClient(new HttpServer(config)))
        {
            return JObject.Parse(client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }
    }

    [Fact]
    public void HeaderBindsSimpleParameterByNameAndQueryIsNotUsed()
    {
        Assert.Equal(5, (int?)Send("X-Id: 5")["id"]);
    }

    [Fact]
    public void ClassBindsPropertiesFromHeaders()
    {
        var item = Send("Name: pen", "Count: 3")["item"];
        Assert.Equal("pen", (string)item["Name"]);
        Assert.Equal(3, (int)item["Count"]);
    }

    [Fact]
    public void RepeatedHeaderBindsArrayInOrderAndJoinsAttemptedValue()
    {
        var result = Send("X-Tag: a", "X-Tag: b");
        Assert.Equal(new[] { "a", "b" }, result["tags"].ToObject<string[]>());
        Assert.Equal("a,b", (string)result["attempted"]);
    }

    [Fact]
    public void AbsentHeaderLeavesNullAndValidState()
    {
        var result = Send();
        Assert.Null((int?)result["id"]);
        Assert.True((bool)result["valid"]);
    }

    [Fact]
    public void GetBindingOfNullThrows()
    {
        Assert.Throws<ArgumentNullException>(() => new FromHeaderAttribute().GetBinding(null));
    }
}
