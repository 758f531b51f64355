/*
 * Runs one real HTTP exchange against a local HttpListener. It then checks that
 * RemoteEndpointResponse keeps the status code, meta header, body and header collection that
 * RestSharp returned.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DrabeRex.Model.Telemetry.Remote.Models;
using RestSharp;
using Xunit;

public class RemoteEndpointResponseTests
{
    [Fact]
    public async Task IsBuiltFromARealRestSharpResponse()
    {
        // Binding to port 0 lets the OS pick a free port. The socket is then stopped so
        // HttpListener can take that port.
        var portFinder = new TcpListener(IPAddress.Loopback, 0);
        portFinder.Start();
        var port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
        portFinder.Stop();

        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // Serves exactly one request on a background thread, because Execute below blocks until
        // the reply arrives.
        var serve = Task.Run(() =>
        {
            var context = listener.GetContext();
            context.Response.StatusCode = 201;
            context.Response.Headers["X-Meta"] = "page=1";
            var body = Encoding.UTF8.GetBytes("{\"ok\":true}");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });

        IRestResponse restResponse = new RestClient($"http://127.0.0.1:{port}").Execute(new RestRequest("telemetry"));
        // Awaiting afterwards lets any exception in the server task fail the test.
        await serve;
        // First throws if the header is missing, which fails the test before any assertion runs.
        var meta = (string)restResponse.Headers.First(h => h.Name == "X-Meta").Value;

        var response = new RemoteEndpointResponse((int)restResponse.StatusCode, meta, restResponse.Content, restResponse.Headers);

        Assert.Equal(201, response.ResponseCode);
        Assert.Equal("page=1", response.Meta);
        Assert.Equal("{\"ok\":true}", response.Data);
        // Assert.Same requires the same collection instance to be stored, not a copy.
        Assert.Same(restResponse.Headers, response.Headers);
    }
}
