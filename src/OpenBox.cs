/*
 * Shakes its transform at random for about one second when enabled, plays the box-opening clip
 * forward, then adds a random coin bonus and shows it on a tweened label. OnDisable rewinds the
 * clip for the next opening, and Update returns to the title on a tap or Escape only once the
 * label shows.
 */
using UnityEngine;
using System.Collections;

public class OpenBox : MonoBehaviour {
    Vector3 oldPos;
    public Animation anim;
    public UILabel uiLabel;
    public TweenScale uiLabelTween;

    /// <summary>
    /// Largest shake offset on each axis, in local units.
    /// </summary>
    public float gap = 1f;

    void Awake() {
        // Captured once in Awake, so the box always returns to the same spot after shaking.
        oldPos = transform.localPosition;
    }

    void OnEnable() {
        anim.gameObject.SetActive(true);
        uiLabel.gameObject.SetActive(false);
        StartCoroutine(OpenBoxProcess());
    }

    void OnDisable() {
        anim.Play("Take 001");
        anim["Take 001"].speed = -1f;
        anim["Take 001"].time = 0;
        uiLabel.gameObject.SetActive(false);
    }

    IEnumerator OpenBoxProcess() {
        float deltaTime = 0;
        while (deltaTime < 1f) {
            deltaTime += Time.deltaTime;
            Vector3 temp = Vector3.zero;
            temp.x = Random.Range(-1f, 1f) * gap;
            temp.y = Random.Range(-1f, 1f) * gap;
            temp.z = Random.Range(-1f, 1f) * gap;

            transform.localPosition = oldPos + temp;
            yield return null;
        }

        transform.localPosition = oldPos;

        anim.Stop();
        anim["Take 001"].speed = 1.5f;
        anim.Play("Take 001");
        while (anim.isPlaying) {
            yield return new WaitForEndOfFrame();
        }
        anim.gameObject.SetActive(false);

        // The integer Random.Range excludes 12, so the multiplier is 2 to 11 and the bonus is 20
        // to 110 coins in steps of 10.
        int randomBonus = Random.Range(2, 12) * 10;
        RecordManager.instance.coin += randomBonus;

        uiLabel.gameObject.SetActive(true);
        uiLabelTween.ResetToBeginning();
        uiLabelTween.PlayForward();
        uiLabel.text = randomBonus + ":c";
    }

    void Update() {
        // The label appears only after the bonus is granted, so input cannot skip the opening.
        if (uiLabel.gameObject.activeSelf) {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Fire1")) {
                GameManager.instance.ReplayGame();
                gameObject.SetActive(false);
            }
        }

    }
}
