using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Posts an error report as a form to a report address (the platform zone's Url). This client has
/// no network to report to, so the report is only written to the log.
/// </summary>
public static class HttpErrorReport
{
    /// <summary>
    /// _timeout (milliseconds), _userAgent and _requestEncoding are the request's; no request is
    /// made.
    /// </summary>
    public static void CreatePostHttpResponse(string _url, IDictionary<string, string> _parameters, int _timeout, string _userAgent = null, Encoding _requestEncoding = null)
    {
        string form = string.Join("&", _parameters.Select(pair => pair.Key + "=" + pair.Value));
        Debug.Log("HttpErrorReport: not sent (no network) to " + _url + ": " + form);
    }
}
