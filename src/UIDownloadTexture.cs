using UnityEngine;
using System.Collections;

public class UIDownloadTexture : MonoBehaviour {

	[SerializeField] public string _URL;

	public GameObject[] gameObjs;

	private Texture2D _texture;
	public UITexture targetTexture;
	[SerializeField] private  bool _pixcelPerfect = true;

	public GameObject mainObject;
	public bool alreadyShow;
	public bool isReady = false;

	public void Reload()
	{
		// StopCoroutine with a string only stops coroutines that were started by name, which is
		// why StartCoroutine is also given the name "Load".
		StopCoroutine("Load");
		StartCoroutine("Load");
	}

	IEnumerator Load()
	{
		if (string.IsNullOrEmpty(_URL))
		{
			yield break;
		}

		WWW www = new WWW(_URL);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			www.Dispose();
			yield break;
		}

		_texture = www.texture;

		if (_texture != null)
		{
			isReady = true;
			targetTexture.mainTexture = _texture;
			// gameObjs must hold at least two entries, or this loop throws.
			for(int i=0; i<2; ++i)
				gameObjs[i].SetActive(true);

			if (_pixcelPerfect)
				targetTexture.MakePixelPerfect();
		}

		www.Dispose();
	}

	public string URL
	{
		set
		{
			_URL = value;
			Reload();
		}
		get
		{
			return _URL;
		}
	}

	public void CloseNewGameLink()
	{
		mainObject.SetActive(false);
	}

	public void ActiveNewGameLink()
	{
		if (alreadyShow)
		{
			return;
		}

		mainObject.SetActive(true);
		alreadyShow = true;
		// isReady is cleared when the panel is shown.
		isReady = false;
	}

	/// <summary>
	/// Returns true only after a download has succeeded and before the panel has been shown.
	/// </summary>
	public bool IsReady()
	{
		if (alreadyShow)
			return false;

		return isReady;
	}
}
