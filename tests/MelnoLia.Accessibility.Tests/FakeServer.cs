using System.Net;
using System.Text;

namespace MelnoLia.Accessibility.Tests;

/// <summary>
/// The test's own server behind the host's HttpClient: GET answers <see cref="Stored"/>
/// (404 while it is null), PUT answers <see cref="PutStatus"/>; every request is recorded.
/// </summary>
public class FakeServer : HttpMessageHandler
{
    public string? Stored { get; set; }
    public HttpStatusCode PutStatus { get; set; } = HttpStatusCode.NoContent;
    public List<(HttpMethod Method, string Path, string? Body)> Requests { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
    {
        // The body is kept as a string so Put can deserialize what the client sent.
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(ct);
        // AbsolutePath drops the host, giving "/api/accessibility".
        Requests.Add((request.Method, request.RequestUri!.AbsolutePath, body));
        // Every non-GET method gets PutStatus, not only PUT.
        if (request.Method != HttpMethod.Get) return new HttpResponseMessage(PutStatus);
        // A null Stored gives 404, meaning no server copy.
        return Stored is null
            ? new HttpResponseMessage(HttpStatusCode.NotFound)
            : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Stored, Encoding.UTF8, "application/json") };
    }
}
