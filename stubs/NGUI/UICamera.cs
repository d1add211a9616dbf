// Stand-in for NGUI's UICamera: the UI's event camera; the game only keeps it in a field.
using UnityEngine;

public class UICamera : MonoBehaviour { }
