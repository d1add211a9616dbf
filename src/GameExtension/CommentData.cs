/*
 * Wraps one scrolling comment: an NGUI label, whose text, size and colour are exposed as
 * properties, and a TweenPosition that slides the label sideways. Awake finds any missing
 * component among the children, looks up "Comment_Manager" and resets to blank white 48-point text
 * with an idle tween. SetParameter, or TweenPos with Tweentime, sets up the slide. TweenPlay runs
 * it, and TweenFinish reports this instance to the manager's "Finished" handler.
 */
namespace GameExtension
{
	using System.Linq;

	using UnityEngine;

	using UnityExtension;

	public class CommentData : BaseObject
	{
		[SerializeField]
		private UILabel text_label;

		[SerializeField]
		private TweenPosition tween_pos;

	    private GameObject manager;

		protected override void Awake()
		{
			base.Awake();

			// Searches the children only when an inspector reference has not been assigned.
			if (text_label == null || tween_pos == null)
			{
				Cache();
			}

			if (text_label == null || tween_pos == null)
			{
				this.enabled = false;

				Debug.Log("Comment Cache Failed");
			}

		    manager = GameObject.Find("Comment_Manager");
            Init();
		}

		public void Cache()
		{
			this.text_label = this.CacheTransform.GetComponentInChildren<UILabel>();
			this.tween_pos = this.CacheTransform.GetComponentInChildren<TweenPosition>();
		}

		private void Init()
		{
			this.Text = string.Empty;
			this.TextSize = 48;
			this.TextColor = Color.white;

			this.tween_pos.enabled = false;
			this.tween_pos.from = Vector3.zero;
			this.tween_pos.to = Vector3.zero;
			this.tween_pos.duration = 0.0f;
		}

		public string Text
		{
			get { return this.text_label.text; }
			set { this.text_label.text = value; }
		}

		public int TextSize
		{
			get { return this.text_label.fontSize; }
			set { this.text_label.fontSize = value; }
		}

		public Color TextColor
		{
			get { return this.text_label.color; }
			set { this.text_label.color = value; }
		}

		public int width
        {
		    get { return this.text_label.width; }
	    }

		public int height
        {
            get { return this.text_label.height; }
		}

		public void SetParameter(CommentParameter parameter)
		{
			this.Text = parameter.text;
			this.TextSize = parameter.size;
			this.TextColor = parameter.color;
			// The end point is x = -target at the current y and z, so the label slides left from
			// where it stands. For example, a target of 500 ends at x -500.
			Vector3 to_vec3 = parameter.target * Vector3.left;
			to_vec3.y = LocalPosition.y;
			to_vec3.z = LocalPosition.z;
			this.tween_pos.duration = parameter.duration;
			this.tween_pos.from = LocalPosition;
			this.tween_pos.to = to_vec3;
			// Applies NGUI's pixel-perfect sizing after the new text and font size are set.
			this.text_label.MakePixelPerfect();
		}

		public void TweenPlay()
		{
			this.tween_pos.PlayForward();
		}

		public void TweenReset()
		{
			this.tween_pos.ResetToBeginning();
		}

		/// <summary>
		/// The parameters come in the order height, then width. The path is mirrored across x = 0:
		/// height 100 and width 600 run from (600,100) to (-600,100).
		/// </summary>
		public void TweenPos(float height, float width)
        {
            this.tween_pos.from = new Vector3(width,height,0);
            this.tween_pos.to = new Vector3(width * -1, height, 0);
        }

        public void Tweentime(float time)
        {
            this.tween_pos.duration = time;
		}

        public void TweenFinish()
        {
            // DontRequireReceiver means the call does not fail if the manager has no Finished
            // method.
            manager.SendMessage("Finished", this, SendMessageOptions.DontRequireReceiver);
        }
	}
}
