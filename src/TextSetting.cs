/*
 * Asset type holding named groups of comment lines; each line carries a speaker style, a screen
 * position, an event string and multi-line text.
 */
using UnityEngine;

/// <summary>
/// ゲームのコメントの設定用スクリプタブルオブジェクト
/// </summary>
public class TextSetting : ScriptableObject
{
    public Data[] data;

    [System.Serializable]
    public struct Data
    {
        public string name;

        public Parameter[] param;

        [System.Serializable]
        public struct Parameter
        {
            public Character chara;
            public Position pos;
            public string eve;

            /// <summary>
            /// Shows a fixed five-line text box in the Unity inspector.
            /// </summary>
            [TextArea(5, 5)]
            public string text;

            /// <summary>
            /// コメント中の"@Sw"を指定出来る文字列。
            /// 上から順に、
            /// End:@Swを適用しない。
            /// System:主にアトロクオリアの黒文字。
            /// Event:主にアトロクオリアの青文字。
            /// nushi_no:主に主の白文字。
            /// nushi_01:主の緑文字。
            /// nushi_02:主の金色文字。
            /// </summary>
            public enum Character
            {
                /// <summary>
                /// Unity stores enum fields as their numeric value, so reordering or inserting
                /// members here changes what existing assets mean.
                /// </summary>
                End,
                System,
                Event,
                nushi_no,
                nushi_01,
                nushi_02
            }

            /// <summary>
            /// コメントの位置
            /// </summary>
            public enum Position
            {
                Left,
                Right,
                Center
            }
        }
    }
}
