// Stand-in for NGUI's UICamera: isOverUI is true only while the pointer is over a widget. The host's
// clicks never are, so it stays false unless set.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static bool isOverUI;
}
