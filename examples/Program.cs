/*
 * Main runs a fixed sequence: three guard calls, a RemoteEndpointResponse built from a RestSharp
 * response, then the three partial example methods in order. Try turns each call into one console
 * line, either "passes" or the exception's type with a short detail. The example methods are
 * partial void methods, so Main still builds when one of them has no body anywhere, and its call
 * then does nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using AbCommons.Models;
using AbUpdate.Model.Helpers;
using DrabeRex.Model.Helper;
using DrabeRex.Model.Telemetry.Remote.Models;
using RestSharp;

/// <summary>
/// Calls each library that runs here once and prints what came back. The parts' own examples
/// sit in the other files of this folder as the partial methods below.
/// </summary>
internal static partial class Program
{
    private static void Main()
    {
        Try("002 Guard.ThrowIfNoUuid(\"not-a-uuid\")", () => Guard.ThrowIfNoUuid("not-a-uuid", "installationId"));
        // The value 5 equals the upper bound 5, so the printed line shows whether the bound counts
        // as inside.
        Try("002 Guard.ThrowIfOutOfBounds(5, 1, 5)", () => Guard.ThrowIfOutOfBounds(5, 1, 5, "count"));
        // The AppInformation is built with its Features left unset.
        Try("007 AbUpdateGuard.ValidateAppInformation(no Features)", () => AbUpdateGuard.ValidateAppInformation(new AppInformation()));

        var restResponse = new RestResponse { StatusCode = HttpStatusCode.Created, Content = "{\"ok\":true}" };
        restResponse.Headers.Add(new Parameter("X-Meta", "page=1", ParameterType.HttpHeader));
        // The status goes in as its number, 201 for Created, and the first header's value "page=1"
        // as the second argument, next to the content and all headers.
        var response = new RemoteEndpointResponse((int)restResponse.StatusCode, (string)restResponse.Headers[0].Value, restResponse.Content, restResponse.Headers);
        Console.WriteLine($"002 RemoteEndpointResponse: {response.ResponseCode} meta={response.Meta} data={response.Data} headers={response.Headers.Count}");

        RunCheck();
        RunAutostartManager();
        RunController();
    }

    static partial void RunCheck();
    static partial void RunAutostartManager();
    static partial void RunController();

    private static void Try(string what, Action action)
    {
        try
        {
            action();
            Console.WriteLine($"{what}: passes");
        }
        catch (Exception e)
        {
            // An ArgumentException with a ParamName prints that name, so a failure on the
            // parameter "count" ends in "(count)". Other exceptions, or a null ParamName, fall
            // back to Message.
            Console.WriteLine($"{what}: {e.GetType().Name} ({(e as ArgumentException)?.ParamName ?? e.Message})");
        }
    }
}
