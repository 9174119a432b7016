/*
 * Checks the typed save-slot helpers in Utils and the Parse error handling. The first test writes
 * several typed values under one key, round-trips the slot through text and reads each type back
 * separately. The second makes a cloud call fail, then passes its exception and a network
 * exception to ParseErrorHandler while capturing Unity's log.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;
using Zalmera;

/// <summary>
/// Utils' save slot (src/Zalmera/Utils.cs) and ParseErrorHandler (src/ParseErrorHandler.cs).
/// </summary>
public class ServiceTests : TestGame
{
    [Fact]
    public void SaveSlotRoundTrip()
    {
        Save slot = new Save();
        Utils.Set(slot, "level", 7);
        // Each type keeps its own value per key: the int read back is the last int written, 8,
        // untouched by the string, float and bool writes that follow.
        Utils.Set(slot, "level", 8);
        Utils.Set(slot, "level", "eight");
        Utils.Set(slot, "level", 2.5f);
        Utils.Set(slot, "level", true);
        // long and double have no slot of their own, so "ignored" reads back as the caller's
        // default.
        Utils.Set(slot, "ignored", 3L);
        Utils.Set(slot, "ignored", 1.5);

        Save loaded = Utils.Deserialize<Save>(Utils.Serialize(slot));

        Assert.Equal(8, Utils.GetInt(loaded, "level", -1));
        Assert.Equal("eight", Utils.GetString(loaded, "level", null));
        Assert.Equal(2.5f, Utils.GetFloat(loaded, "level", -1f));
        Assert.True(Utils.GetBool(loaded, "level", false));
        // A fresh Save already holds intKey as 0 and stringKey as "empty"; with level that makes
        // the two int entries counted below.
        Assert.Equal(0, Utils.GetInt(loaded, "intKey", -1));
        Assert.Equal("empty", Utils.GetString(loaded, "stringKey", null));
        Assert.Equal(-1, Utils.GetInt(loaded, "ignored", -1));
        Assert.Equal(-1f, Utils.GetFloat(loaded, "ignored", -1f));
        Assert.Equal(2, loaded.intDictionary.Count);
        // Whitespace-only text gives null rather than an exception.
        Assert.Null(Utils.Deserialize<Save>(" \n"));
    }

    [Fact]
    public void FaultedTaskLogsParseCode()
    {
        ParseClient.Initialize(new ParseClient.Configuration());
        Task<string> task = ParseCloud.CallFunctionAsync<string>("NoSuchFunction", new Dictionary<string, object>());
        Assert.Throws<AggregateException>(() => task.Wait());
        Assert.IsType<ParseException>(task.Exception.InnerException);

        List<string> log = new List<string>();
        Application.LogCallback listen = (text, stack, type) => log.Add(text);
        // The listener is removed in finally, so a throwing handler doesn't leave it attached to
        // later logs.
        Application.logMessageReceived += listen;
        try
        {
            ParseErrorHandler.HandleParseError(task.Exception);
            ParseErrorHandler.HandleParseError(new AggregateException(new System.Net.Http.HttpRequestException("Network is unreachable")));
        }
        finally
        {
            Application.logMessageReceived -= listen;
        }
        // The ParseException's code is logged in brackets, the network message as is, and
        // PrintError returns that code.
        Assert.Contains(log, line => line.Contains("[" + ParseException.ErrorCode.ScriptFailed + "]"));
        Assert.Contains(log, line => line.Contains("Network is unreachable"));
        Assert.Equal(ParseException.ErrorCode.ScriptFailed, ParseErrorHandler.PrintError(task.Exception));
    }
}
