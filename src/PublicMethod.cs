using UnityEngine;

public static class PublicMethod {
	// 引数をつなげた文字列
	public static string StringBuild( params object[] args ){
		return string.Concat( args );
	}
}

// ゲームサーバー
public static class ServerExamination {
	public const string BaseURL = "http://game.example/";
}

public static class DebugEx {
	public static void XMLLog( string message ){
		Debug.Log( message );
	}
}
