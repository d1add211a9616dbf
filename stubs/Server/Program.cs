// Stand-in for the game's server (a plain one, not the real server): answers init_and.php with the
// settings document, hint.php with a page made from its query, and the score post (str_a.php) with
// a text made from the posted point. The game reaches it as its HTTP proxy (http_proxy), so
// requests come in proxy form (absolute URL); only the last segment of the path counts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable {
	readonly TcpListener listener;
	readonly string settingsFile;

	// port 0 picks a free port; Port tells which one after Start()
	public GameServer( int port, string settingsFile ){
		listener = new TcpListener( IPAddress.Loopback, port );
		this.settingsFile = settingsFile;
	}

	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	public void Start(){
		listener.Start();
		Task.Run( Accept );
	}

	public void Stop(){ listener.Stop(); }
	public void Dispose(){ Stop(); }

	async Task Accept(){
		try {
			while( true ){
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run( () => Serve( client ) );
			}
		} catch( Exception ) {} // listener stopped
	}

	void Serve( TcpClient client ){
		using( client ){
			NetworkStream stream = client.GetStream();
			// Latin1: one char per byte, so Content-Length counts chars here
			StreamReader reader = new StreamReader( stream, Encoding.Latin1 );
			string[] request = (reader.ReadLine() ?? "").Split( ' ' );
			if( request.Length < 3 ) return;
			int length = 0;
			for( string line = reader.ReadLine(); !string.IsNullOrEmpty( line ); line = reader.ReadLine() ){
				if( line.StartsWith( "Content-Length:", StringComparison.OrdinalIgnoreCase ) ) length = int.Parse( line.Substring( 15 ).Trim() );
			}
			char[] body = new char[length];
			for( int read = 0; read < length; ){
				int n = reader.Read( body, read, length - read );
				if( n == 0 ) break;
				read += n;
			}
			string target = request[1];
			int q = target.IndexOf( '?' );
			string path = q < 0 ? target : target.Substring( 0, q );
			Dictionary<string, string> query = Form( q < 0 ? "" : target.Substring( q + 1 ) );
			int status = 200;
			string type = "text/plain; charset=utf-8", text;
			switch( path.Substring( path.LastIndexOf( '/' ) + 1 ) ){
			case "init_and.php":
				type = "text/xml; charset=utf-8";
				text = File.ReadAllText( settingsFile );
				break;
			case "hint.php":
				string stage = WebUtility.HtmlEncode( query.GetValueOrDefault( "stage", "" ) );
				bool answer = query.GetValueOrDefault( "answer" ) == "on";
				type = "text/html; charset=utf-8";
				text = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Stage " + stage + "</title></head><body><h1>Stage " + stage
					+ "</h1><p>" + (answer ? "The answer of stage " : "A hint for stage ") + stage + ".</p></body></html>";
				break;
			case "str_a.php":
				text = "I escaped up to stage " + Form( new string( body ) ).GetValueOrDefault( "point", "0" ) + "! #escape";
				break;
			default:
				status = 404;
				text = "not found";
				break;
			}
			byte[] content = Encoding.UTF8.GetBytes( text );
			byte[] head = Encoding.ASCII.GetBytes( "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type
				+ "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n" );
			stream.Write( head );
			stream.Write( content );
			Console.WriteLine( request[0] + " " + target + " -> " + status );
		}
	}

	// a=1&b=2 (query or application/x-www-form-urlencoded body)
	static Dictionary<string, string> Form( string s ){
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach( string pair in s.Split( '&', StringSplitOptions.RemoveEmptyEntries ) ){
			int eq = pair.IndexOf( '=' );
			form[WebUtility.UrlDecode( eq < 0 ? pair : pair.Substring( 0, eq ) )] = eq < 0 ? "" : WebUtility.UrlDecode( pair.Substring( eq + 1 ) );
		}
		return form;
	}
}

static class Program {
	// Server [port] [settings-file]
	static void Main( string[] args ){
		int port = args.Length > 0 ? int.Parse( args[0] ) : 8780;
		string settings = args.Length > 1 ? args[1] : DefaultSettings();
		using GameServer server = new GameServer( port, settings );
		server.Start();
		Console.WriteLine( "listening on 127.0.0.1:" + server.Port );
		Thread.Sleep( Timeout.Infinite );
	}

	// the project's init_and.xml (bin/Debug/net10.0 is three levels below it), else the copy next to the executable
	static string DefaultSettings(){
		string project = Path.GetFullPath( Path.Combine( AppContext.BaseDirectory, "..", "..", "..", "init_and.xml" ) );
		return File.Exists( project ) ? project : Path.Combine( AppContext.BaseDirectory, "init_and.xml" );
	}
}
