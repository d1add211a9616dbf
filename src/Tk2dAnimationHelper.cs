/*
 * Copies the public scale and color fields onto a tk2d sprite whenever they differ, so animating
 * these fields drives the sprite. Start first fills the fields from the sprite, so nothing changes
 * until they are edited.
 */
using UnityEngine;

public class Tk2dAnimationHelper : MonoBehaviour
{
  [SerializeField] private tk2dSprite sprite;
  public Vector3 scale = Vector3.one;
  public Vector3 rotation = Vector3.one;
  public Color color = Color.white;

  private void Start ()
  {
    scale = sprite.scale;
    rotation = sprite.transform.localEulerAngles;
    color = sprite.color;
  }

  private void Update()
  {
    if (scale != sprite.scale)
    {
      sprite.scale = scale;
    }
    if (color != sprite.color)
    {
      sprite.color = color;
    }
  }
}
