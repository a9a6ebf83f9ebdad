/*
 * Singleton for sharing a screenshot. TakeScreenShot starts a coroutine that captures the screen
 * and stores the texture in _texture2D. ShareDialogWithScreenShot later passes that stored
 * texture, a message and a store link to the native share sheet. If sharing is called before the
 * capture callback runs, the field is still null.
 */
using UnityEngine;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

public class ShareManager : MonoBehaviour {

	public static ShareManager instance { get; private set; }
	Texture2D _texture2D;

	void Awake()
	{
		instance = this;
	}

	public void TakeScreenShot()
	{
		StartCoroutine(TextureExtensions.TakeScreenshot((Texture2D texture) => {
			_texture2D = texture;
			Debug.Log("======== Success Take Shot === " + _texture2D);
		}));
	}

	public void ShareDialogWithScreenShot(string message)
	{
		eShareOptions[] ignoreSharingOptions	= new eShareOptions[1];
		
		NPBinding.Sharing.ShareImage(message, "https://play.google.com/store/apps/details?id=com.example.samplegame", _texture2D, ignoreSharingOptions, FinishedSharing);
	}

	/// <summary>
	/// Completion callback for the share sheet; the result it receives is not acted on.
	/// </summary>
	private void FinishedSharing (eShareResult _result)
	{
	}
}
