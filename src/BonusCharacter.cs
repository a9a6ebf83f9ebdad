/*
 * Spends 100 coins to open a box, plays the box animation forward, then draws a weighted random
 * character, records it and shows its name with a pop-in tween. Start sums the spawn weights from
 * index 2 upward into maxSpawnValue, which GetRandomCharacter uses as the range of its roll.
 * OnEnable and TapToGetCharacter rewind the box clip to its start, and OpenBoxProcess plays it
 * forward before revealing the result. CheckFunc shows the buy button while at least 100 coins
 * remain and the tap-to-continue prompt otherwise; Update returns to the title only while that
 * prompt shows.
 */
using UnityEngine;
using System.Collections;

public class BonusCharacter : MonoBehaviour {
    public Animation anim;
    public TweenScale[] charactersTween;
    public GameObject character;
    public ShopMenu shopMenu;
    public GameObject newObject;
    public GameObject newCharacterParticle;

    public UILabel nameLabel;

    public GameObject shareButton;

    /// <summary>
    /// Sum of characterSpawnRatio from index 2 on. It is filled once in Start, so later changes to
    /// the weights do not change the roll range.
    /// </summary>
    int maxSpawnValue;
    /// <summary>
    /// Index of the character tween shown last. It starts at 0, so before any draw, OnDisable and
    /// TapToGetCharacter hide charactersTween[0].
    /// </summary>
    int lastCharacter;
    public int[] characterSpawnRatio;

    public GameObject tapToPlay;
    public GameObject buttonCoin;

    /// <summary>
    /// Entries 0 and 1 are skipped here and in GetRandomCharacter, so those indices are never
    /// drawn; weights {9,9,5,3,2} give maxSpawnValue 10.
    /// </summary>
    void Start() {
        for (int a = 2; a < characterSpawnRatio.Length; a++) {
            maxSpawnValue += characterSpawnRatio[a];
        }
    }

    void OnEnable() {
        anim.gameObject.SetActive(true);
        newObject.SetActive(false);
        nameLabel.gameObject.SetActive(false);
        newCharacterParticle.SetActive(false);
        shareButton.SetActive(false);
        CheckFunc();
    }

    void OnDisable() {
        // Leaves the clip at time 0 with negative speed, so it rests on its first frame until
        // OpenBoxProcess replays it forward.
        anim.Play("Take 001");
        anim["Take 001"].speed = -1f;
        anim["Take 001"].time = 0;
        charactersTween[lastCharacter].gameObject.SetActive(false);
        character.SetActive(false);
    }

    public void TapToGetCharacter() {
        // Below 100 coins the tap does nothing; the coins are deducted before the opening
        // coroutine starts.
        if (RecordManager.instance.coin >= 100) {
            shareButton.SetActive(false);
            newObject.SetActive(false);
            newCharacterParticle.SetActive(false);
            nameLabel.gameObject.SetActive(false);
            character.SetActive(false);
            charactersTween[lastCharacter].gameObject.SetActive(false);
            anim.gameObject.SetActive(true);
            anim.Play("Take 001");
            anim["Take 001"].speed = -1f;
            anim["Take 001"].time = 0;
            RecordManager.instance.coin -= 100;
            StartCoroutine(OpenBoxProcess());
        }
    }

    IEnumerator OpenBoxProcess() {
        // Waits one frame after the rewind, then stops the clip and replays it forward at 1.5
        // times speed, polling each frame until it ends.
        yield return null;
        anim.Stop();
        anim["Take 001"].speed = 1.5f;
        anim.Play("Take 001");
        while (anim.isPlaying) {
            yield return new WaitForEndOfFrame();
        }

        character.SetActive(true);
        anim.gameObject.SetActive(false);

        shareButton.SetActive(true);


        int randomCharacter = GetRandomCharacter();

        // The "new" marker and particles appear only for a character not already owned; the check
        // must come before SaveCharacter records it.
        if (!RecordManager.instance.HaveCharacter(randomCharacter)) {
            newObject.SetActive(true);
            newCharacterParticle.SetActive(true);
        }

        RecordManager.instance.SaveCharacter(randomCharacter);


        shopMenu.UpdateCharacterMaterial(randomCharacter);


        nameLabel.gameObject.SetActive(true);
        nameLabel.text = shopMenu.names[randomCharacter];

        // Kept so the next tap or OnDisable can hide this character's tween.
        lastCharacter = randomCharacter;
        charactersTween[lastCharacter].gameObject.SetActive(true);
        charactersTween[lastCharacter].ResetToBeginning();
        charactersTween[lastCharacter].PlayForward();

        // The coin total has dropped by 100, so the buy button and the prompt are chosen again.
        CheckFunc();
    }

    int GetRandomCharacter() {
        int maxCharacter = Player.instance.playerMeshs.Length;

        // The integer Random.Range excludes its maximum, so the roll is 0 to maxSpawnValue-1. With
        // weights {9,9,5,3,2}, a roll of 6 passes index 2 (running total 5) and stops at index 3
        // (running total 8). If no weight past index 1 is positive, the result stays 0.
        int randomValue = Random.Range(0, maxSpawnValue);

        int resultValue = 0;
        int currentMax = 0;

        for (int a = 2; a < characterSpawnRatio.Length; a++) {
            currentMax += characterSpawnRatio[a];
            if (randomValue < currentMax) {
                resultValue = a;
                break;
            }
        }


        return resultValue;
    }

    void CheckFunc() {
        if (RecordManager.instance.coin >= 100) {
            buttonCoin.SetActive(true);
            tapToPlay.SetActive(false);
        } else {
            buttonCoin.SetActive(false);
            tapToPlay.SetActive(true);
        }
    }

    void Update() {
        // Taps over UI widgets are ignored, so pressing a button does not also count as the tap
        // that leaves this screen.
        if (UICamera.isOverUI) {
            return;
        }
        if (tapToPlay.activeSelf) {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Fire1")) {
                GameManager.instance.ReplayGame();

                gameObject.SetActive(false);
            }
        }
    }

    public void ShowShareDialog() {
        // The share button appears only after a draw, so the label holds the name of the character
        // just drawn.
        string msg = "Just unlocked " + nameLabel.text + "!";
        ShareManager.instance.ShareDialogWithScreenShot(msg);
    }
}
