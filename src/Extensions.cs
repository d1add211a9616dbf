using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public static class TransformExtension {
	// 直下の子だけの T (孫は含まない)
	public static List<T> GetChildrenWithoutGrandchildren<T>( this Transform parent ) where T : Component {
		List<T> children = new List<T>();
		foreach( Transform child in parent ){
			children.Add( child.GetComponent<T>() );
		}
		return children;
	}
}

public static class SpriteRendererExtension {
	// アルファだけ変える
	public static void SetColor( this SpriteRenderer sprite, float alpha ){
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}

public static class NGUIExtention {
	public static void SetActive( this UIWidget widget, bool active ){
		widget.gameObject.SetActive( active );
	}
}

public static class XmlExtension {
	// path のノードの文字列。無いノードは例外(LoadXml の catch で既定値に戻す)
	public static string StringParse( this XmlDocument doc, string path ){
		XmlNode node = doc.SelectSingleNode( path );
		if( node == null ) throw new XmlException( "Node not found: " + path );
		return node.InnerText;
	}

	public static int IntParse( this XmlDocument doc, string path ){
		return int.Parse( doc.StringParse( path ), CultureInfo.InvariantCulture );
	}

	public static float SingleParse( this XmlDocument doc, string path ){
		return float.Parse( doc.StringParse( path ), CultureInfo.InvariantCulture );
	}
}
