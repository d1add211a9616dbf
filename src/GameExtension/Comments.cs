/*
 * Holds an asset-stored list of named entries, each carrying a list of CommentParameter values;
 * fields stay private and serialized by Unity while the getters hand out the same lists, so edits
 * by callers change the loaded data.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 攻略作業用のコメント
/// </summary>
namespace GameExtension
{
    public class Comments : ScriptableObject
    {
        [SerializeField]
        List<Data> datas;
        public List<Data> Datas { get { return this.datas; } }

        [System.Serializable]
        public class Data
        {
            [SerializeField]
            string name;
            /// <summary>
            /// ゲーム名
            /// </summary>
            public string Name { get { return this.name; } }

            [SerializeField]
            List<CommentParameter> param;
            /// <summary>
            /// コメントパラメーター
            /// </summary>
            public List<CommentParameter> Param { get { return this.param; } }
        }
    }
}
