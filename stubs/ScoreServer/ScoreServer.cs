// Stands in for the game's score server (as.php and hs.php), which is not here. It listens on this machine and takes
// the game's requests sent to it as an HTTP proxy, with the whole address in the request line.
// Start: dotnet run --project stubs/ScoreServer -- PORT [SECRET]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class ScoreServer
{
    public readonly List<(string name, int score, int pin)> scores = new List<(string, int, int)>();
    readonly HttpListener listener = new HttpListener();
    readonly string secret;

    public ScoreServer(int port, string secret = "YOUR_SECRET_KEY")
    {
        this.secret = secret;
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        new ScoreServer(int.Parse(args[0]), args.Length > 1 ? args[1] : "YOUR_SECRET_KEY");
        Console.WriteLine("score server on port " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            var query = context.Request.QueryString;
            string page = context.Request.Url.AbsolutePath, answer = "";
            if (page.EndsWith("/as.php"))
            {
                string name = query["namet"], score = query["score"], pin = query["pin"];
                string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(name + score + secret + pin)));
                if (query["hash"] != hash)
                    context.Response.StatusCode = 403;
                else
                {
                    lock (scores)
                        scores.Add((name, int.Parse(score), int.Parse(pin)));
                    Console.WriteLine("kept " + name + " " + score + " pin " + pin);
                }
            }
            else if (page.EndsWith("/hs.php"))
                lock (scores)
                    answer = string.Concat(scores.OrderByDescending(s => s.score).Select(s => s.name + " " + s.score + " pin " + s.pin + "\n"));
            else
                context.Response.StatusCode = 404;
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }
}
