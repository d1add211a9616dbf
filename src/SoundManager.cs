/*
 * Keeps one persistent audio object that plays background music on a single looping source and
 * sound effects on a small pool of sources. Clips and their volumes come from Inspector lists.
 * Each frame, Update copies the listed volume onto any source whose current clip matches, or sets
 * zero while muted. PlayBGM and PlaySE look clips up by name. An effect reuses the source that
 * already holds its clip, otherwise it takes the first idle one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// BGMやSEのメソッド名呼び出しをInspectorで行うための紐付けClass
[System.Serializable]
public class BGM
{
	[SerializeField] private AudioClip clip;

	[MyRange(0,1)] public float volume = 1.0f;

	public AudioClip Clip { get { return clip != null ? clip : null; } }
}

[System.Serializable]
public class SE
{
	[SerializeField] private AudioClip clip;

	[MyRange(0,1)] public float volume = 1.0f;

	public AudioClip Clip { get { return clip != null ? clip : null; } }
}

// Singletonを継承しています(ゲームシーンを渡っても削除されない機能付き)
public class SoundManager : Singleton<SoundManager>
{
	public bool bgm_mute;
	public bool se_mute;

	[SerializeField] private BGM[] bgm_list;
	[SerializeField] private SE[] se_list;

	private AudioSource bgm_source;
	private AudioSource[] se_source;

	// SEの重複数
	public int se_source_num = 5;

	void Awake()
	{
		// function check
		if(this != Instance) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);		// Sceneを渡っても消えない

		// init
		{
			// BGM Source
			bgm_source = gameObject.AddComponent<AudioSource>();
			// ループ再再生
			bgm_source.loop = true;

			// SE Source
			se_source = new AudioSource[se_source_num];
			// The pool size is read only here, so changing se_source_num afterwards does not
			// resize it; with 5, PlaySE can sound at most five effects at once.
			for(int i=0 ; i<se_source.Length ; i++) {
				se_source[i] = gameObject.AddComponent<AudioSource>();
			}
		}
	}

	void Start()
	{
	}

	void Update()
	{
		// BGM Source
		if(bgm_mute==true) {
			// Muting is reapplied every frame, and after unmuting the next frame restores the
			// listed volume.
			bgm_source.volume = 0;
		} else {
			// サーチ
			foreach(BGM bgm in bgm_list) {
				// 再生中のClipと比較
				if(bgm_source.clip == bgm.Clip) {
					// ボリューム操作
					bgm_source.volume = bgm.volume;
					// The first list entry with the playing clip sets the volume.
					break;
				}
			}
		}

		// SE Source
		if(se_mute==true) {
			foreach(AudioSource source in se_source) {
				source.volume = 0;
			}
		} else {
			// サーチ
			foreach(SE se in se_list) {
				// 再生中のClipと比較
				foreach(AudioSource source in se_source) {
					// 再生中のClipと比較
					if(source.clip == se.Clip) {
						// ボリューム操作
						source.volume = se.volume;
					}
				}
			}
		}
	}

	/// <summary>
	/// BGMを鳴らす
	/// </summary>
	/// <param name="arg_name">BGMのファイル名</param>
	public void PlayBGM(string arg_name, bool arg_loop=true)
	{
		// すでに鳴っているBGMの場合、処理終了
		if(bgm_source.clip != null && bgm_source.clip.name == arg_name && bgm_source.isPlaying == true) {
			// Asking for the music already playing does nothing. A paused or stopped clip of the
			// same name falls through and restarts from the beginning.
			return;
		}

		// サーチ
		foreach(BGM bgm in bgm_list) {
			if(bgm.Clip.name == arg_name) {
				// Stopping before swapping the clip makes the new clip start from its beginning.
				bgm_source.Stop();
				// ループ設置
				bgm_source.loop	= arg_loop;
				// Clipを設定してフォーカス
				bgm_source.clip = bgm.Clip;
				// 再生
				bgm_source.Play();
				return;
			}
		}

		// 名前が見つからないよdebug
		Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
	}

	/// <summary>
	/// BGMを一時停止
	/// </summary>
	public void PauseBGM()
	{
		bgm_source.Pause();
	}

	/// <summary>
	/// BGM再生停止
	/// </summary>
	public void StopBGM()
	{
		bgm_source.Stop();
	}

	/// <summary>
	/// SEを鳴らす
	/// </summary>
	/// <param name="arg_name">SEのファイル名</param>
	public void PlaySE(string arg_name)
	{
		// サーチ
		foreach(AudioSource source in se_source) {
			// 再生中のClipと比較
			if(source.clip != null && source.clip.name == arg_name) {
				// A source already holding the clip is replayed, restarting it even mid-play, so
				// repeats of one effect share one source.
				source.Play();
				return;
			}
		}

		// 再生していないSourceIdを拾う
		foreach(AudioSource source in se_source) {
			// Otherwise the first idle source takes the clip. If every source is busy, or no entry
			// has the name, the warning below is logged and nothing plays.
			if(source.isPlaying == false) {
				// サーチ
				foreach(SE se in se_list) {
					if(se.Clip.name == arg_name) {
						source.clip = se.Clip;
						source.Play();
						return;
					}
				}
			}
		}

		// 名前が見つからないよdebug
		Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
	}

	/// <summary>
	/// 再生中か参照
	/// </summary>
	/// <param name="arg_name">SEのファイル名</param>
	public bool IsPlaySE(string arg_name)
	{
		// サーチ
		foreach(AudioSource source in se_source) {
			// 再生中のClipと比較
			if(source.clip != null && source.clip.name == arg_name) {
				// Only the first source holding the name is checked; PlaySE never loads a name
				// into a second source while one already holds it.
				return source.isPlaying;
			}
		}

		return false;
	}

	/// <summary>
	/// SE再生停止
	/// </summary>
	/// <param name="arg_name">SEのファイル名</param>
	public void StopSE(string arg_name)
	{
		// サーチ
		foreach(AudioSource source in se_source) {
			// 再生中のClipと比較
			if(source.clip != null && source.clip.name == arg_name) {
				// The clip stays assigned, so a later PlaySE of the same name replays on this
				// source.
				source.Stop();
			}
		}
	}

	/// <summary>
	/// 全てのSE再生停止
	/// </summary>
	public void StopAllSE()
	{
		foreach(AudioSource source in se_source) {
			source.Stop();
		}
	}
}
