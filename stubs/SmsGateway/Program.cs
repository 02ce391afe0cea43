// Stand-in for the SMS gateway that API_Controller.ExecuteSMSAPI posts to (the real provider can't be
// reached from here). It takes the JSON POST {a, b, c, msg, num, clientkey, jobordermemoid}, records
// each message as one JSON line (number, text, client key) in the --out file, and answers 200 OK.
// Usage: SmsGateway [--port 8025] [--out sms.jsonl]; env SMS_PORT also sets the port.
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Collections.Generic;

string port = Environment.GetEnvironmentVariable("SMS_PORT") ?? "8025", outFile = "sms.jsonl";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = args[i + 1];
    if (args[i] == "--out") outFile = args[i + 1];
}

var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("SMS gateway stand-in on http://127.0.0.1:" + port + "/, recording to " + outFile);
while (true)
{
    var context = listener.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    int status = 200;
    try
    {
        var sms = JsonDocument.Parse(body).RootElement;
        string line = JsonSerializer.Serialize(new
        {
            num = sms.GetProperty("num").GetString(),
            msg = sms.GetProperty("msg").GetString(),
            clientkey = sms.GetProperty("clientkey").GetString()
        });
        File.AppendAllText(outFile, line + "\n");
        Console.WriteLine(line);
    }
    catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
    {
        status = 400;
    }
    context.Response.StatusCode = status;
    context.Response.Close();
}
