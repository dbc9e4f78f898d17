// Stand-in for the lexicon portal, a server that can't be had here. It answers the related scenes'
// query from FOLDER/scenes.json and serves the files under FOLDER (the pictures). Runs reach it
// through the http_proxy setting. Usage: dotnet run --project stubs/LexiconPortal -- PORT FOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

public static class LexiconPortal
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("Lexicon portal stand-in listening on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	// The prefix takes any host name, so requests proxied for the portal's host come in too.
	public static HttpListener Start(int port, string folder)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (listener.IsListening) Answer(listener.GetContext(), folder);
		});
		return listener;
	}

	private static void Answer(HttpListenerContext context, string folder)
	{
		HttpListenerRequest request = context.Request;
		string file = Path.Combine(folder, request.Url.AbsolutePath.TrimStart('/'));
		byte[] body = new byte[0];
		if (request.Url.AbsolutePath == "/lexikon.php" && request.QueryString["acmd"] == "related_json")
			body = Encoding.UTF8.GetBytes(Related(folder, request.QueryString["azon"]));
		else if (File.Exists(file))
			body = File.ReadAllBytes(file);
		else
			context.Response.StatusCode = 404;
		Console.WriteLine("portal: " + context.Response.StatusCode + " " + request.Url);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	// {"3D": {"<related id>": {"category": "<its category>"}, …}}; an unknown id gets an empty "3D".
	private static string Related(string folder, string id)
	{
		JsonData scenes = JsonMapper.ToObject(File.ReadAllText(Path.Combine(folder, "scenes.json")));
		JsonData related = new JsonData();
		related.SetJsonType(JsonType.Object);
		if (id != null && scenes.Keys.Contains(id))
		{
			foreach (JsonData other in scenes[id]["related"])
			{
				related[(string)other] = new JsonData();
				related[(string)other]["category"] = scenes[(string)other]["category"];
			}
		}
		JsonData answer = new JsonData();
		answer["3D"] = related;
		return answer.ToJson();
	}
}
