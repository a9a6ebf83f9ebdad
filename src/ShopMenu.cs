/*
 * Runs a character shop carousel. Awake gathers the active children of the centering widget in a
 * fixed order. OnEnable shows the saved character, tints each character's material by whether it
 * is owned, centers the carousel on it and subscribes to the billing events. The arrow buttons and
 * the centering callback all update currentIndex, the "n/N" and name labels, and the buy/select
 * buttons. A verified purchase or restore is mapped from its product id back to an index, then
 * saved, selected and tinted white.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class ShopMenu : MonoBehaviour
{

  public UICharacterCamera uiCharacter;
  public string[] names;
  public Material[] char_mats;
  public UILabel nameLabel;
  public UILabel textLabel;
  private int currentIndex;
  public GameObject buyButton;
  public GameObject selectButton;
  [SerializeField] UICenterOnChild _centerOnChild;

  static Comparison<Transform> me;
  /// <summary>
  /// Holds the active carousel children in sorted order, so position i is the entry for character
  /// index i.
  /// </summary>
  List<Transform> _children = new List<Transform>();

  void Awake()
  {
    // The centering widget calls OnCenter with the child it settles on. That is how swiping
    // changes currentIndex.
    _centerOnChild.onCenter += OnCenter;
    for (int i = 0, imax = _centerOnChild.transform.childCount; i < imax; i++)
    {
      Transform t = _centerOnChild.transform.GetChild(i);
      // Inactive children are skipped, so they count neither in the list nor in the total shown as
      // "n/N".
      if (t.gameObject.activeSelf)
      {
        _children.Add(t);
      }
    }

    // Sorting by the number at the start of each child name (fewer digits first, then by name)
    // keeps list order matched to it. CenterOn looks up this list by characterIndex.
    _children.Sort(delegate (Transform lhs, Transform rhs)
    {
      // Example: "12.x" against "3.x" gives 2 digits against 1, so "3.x" sorts first, although a
      // plain string compare would put "12.x" first.
      int byDigits = lhs.name.TakeWhile(char.IsDigit).Count().CompareTo(rhs.name.TakeWhile(char.IsDigit).Count());
      return byDigits != 0 ? byDigits : lhs.name.CompareTo(rhs.name);
    });
  }

  void OnEnable()
  {
    // display error for purchase as debug logs on the console
    InitButton();
    UpdateButton();
    StartCoroutine(CenterOn());
    // These handlers are added on every enable and removed in OnDisable. Without that removal,
    // they would stack up after each re-enable.
    Billing.BillingProductsRequestFinishedEvent += BillingProductsRequestFinishedEvent;
    Billing.TransactionFinishedEvent += TransactionFinishedEvent;
  }

  void OnDisable()
  {
    Billing.BillingProductsRequestFinishedEvent -= BillingProductsRequestFinishedEvent;
    Billing.TransactionFinishedEvent -= TransactionFinishedEvent;
  }

  void BillingProductsRequestFinishedEvent(IList _regProductsList, string _error)
  {
    if (string.IsNullOrEmpty(_error))
    {
      foreach (BillingProduct _product in _regProductsList)
      {
        Debug.Log(_product);
      }
    }
    else
    {
      Debug.Log("Error = ======================= " + _error);
    }
  }

  /// <summary>
  /// Each transaction is granted only when its state is PURCHASED or RESTORED and its verification
  /// is SUCCESS. Any error text is logged whatever the state.
  /// </summary>
  void TransactionFinishedEvent(IList _finishedTransactions)
  {
    //商品ID
    foreach (BillingTransaction _transaction in _finishedTransactions)
    {
      string _productIdentifier;
      DateTime _transactionDateUTC;
      DateTime _transactionDateLocal;
      string _transactionIdentifier;
      string _transactionReceipt;
      eBillingTransactionState _transactionState;
      eBillingTransactionVerificationState _vState;
      string _error;
      string _purchaseData;

      _productIdentifier = _transaction.ProductIdentifier;
      _transactionDateUTC = _transaction.TransactionDateUTC;
      _transactionDateLocal = _transaction.TransactionDateLocal;
      _transactionIdentifier = _transaction.TransactionIdentifier;
      _transactionReceipt = _transaction.TransactionReceipt;
      _transactionState = _transaction.TransactionState;
      _vState = _transaction.VerificationState;
      _error = _transaction.Error;
      _purchaseData = _transaction.RawPurchaseData;

      if (_transaction.TransactionState == eBillingTransactionState.PURCHASED || _transaction.TransactionState == eBillingTransactionState.RESTORED)
      {
        if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
        {
          PurchaseCharacter(_productIdentifier);
        }
      }

      if (!string.IsNullOrEmpty(_error))
      {
        Debug.Log("========== Error Description = " + _error);
      }

    }
  }
  

  /// <summary>
  /// Refreshes every material tint, then waits until the end of the frame before centering on the
  /// saved character. The index lookup relies on the sort done in Awake.
  /// </summary>
  System.Collections.IEnumerator CenterOn()
  {

    for (int i = 0; i < char_mats.Length; i++)
    {
      UpdateCharacterMaterial(i);
    }

    yield return new WaitForEndOfFrame();
    _centerOnChild.CenterOn(_children[RecordManager.instance.characterIndex]);
  }

  /// <summary>
  /// Owned characters get full white; unowned ones are dimmed to a grey of 0.31 on each channel.
  /// </summary>
  public void UpdateCharacterMaterial(int index)
  {
    if (RecordManager.instance.HaveCharacter(index))
    {
      char_mats[index].color = Color.white;
    }
    else
    {
      char_mats[index].color = new Color(0.31f, 0.31f, 0.31f);
    }
  }

  private void OnCenter(GameObject centeredObject)
  {
    // The child name must start with an integer followed by '.', e.g. "3.Name" gives index 3 and
    // the label "4/N". A name without '.' or without a number makes Substring or int.Parse throw.
    currentIndex = int.Parse(centeredObject.name.Substring(0, centeredObject.name.IndexOf('.')));
    textLabel.text = (currentIndex + 1).ToString() + "/" + _children.Count.ToString();
    nameLabel.text = names[currentIndex];
    UpdateButton();

  }

  /// <summary>
  /// Moves back one, wrapping from 0 to uiCharacter.length - 1. It changes only the index, the
  /// labels and the buttons, and does not re-center the carousel.
  /// </summary>
  public void LeftButton()
  {
    currentIndex--;
    if (currentIndex < 0)
    {
      currentIndex = uiCharacter.length - 1;
    }

    textLabel.text = (currentIndex + 1).ToString() + "/" + _children.Count.ToString();
    nameLabel.text = names[currentIndex];
    UpdateButton();

  }

  /// <summary>
  /// Moves forward one, wrapping from the last index back to 0. Like LeftButton, it does not move
  /// the carousel.
  /// </summary>
  public void RightButton()
  {
    currentIndex++;
    if (currentIndex >= uiCharacter.length)
    {
      currentIndex = 0;
    }

    textLabel.text = (currentIndex + 1).ToString() + "/" + _children.Count.ToString();
    nameLabel.text = names[currentIndex];
    UpdateButton();

  }

  // 구매하기 버튼을 누름
  public void BuyCharacter()
  {
    // The carousel index is passed as the product index. PurchaseCharacter later turns a product's
    // position in BillingManager._products back into a character index, so both orders must match.
    BillingManager.instance.BuyProduct(currentIndex);
  }

  /// <summary>
  /// Does a linear search by product id. An id that is not in the list leaves index at -1, and
  /// nothing is granted.
  /// </summary>
  private void PurchaseCharacter(string productIdentifier)
  {
    // 현재 구매하려는 아이템의 인덱스 찾기
    int index = -1;
    for (int i = 0; i < BillingManager.instance._products.Count; ++i)
    {
      if (BillingManager.instance._products[i].ProductIdentifier == productIdentifier)
      {
        index = i;
        break;
      }
    }

    if (index != -1)
    {
      // 인덱스로 캐릭터 구매 처리하기
      PurchaseCharacter(index);
    }
  }

  /// <summary>
  /// UpdateButton reads currentIndex, not index, so the buttons refresh for whichever character is
  /// on screen. The purchased one then becomes the selected character and is tinted white.
  /// </summary>
  private void PurchaseCharacter(int index)
  {
    RecordManager.instance.SaveCharacter(index);
    UpdateButton();
    RecordManager.instance.characterIndex = index;
    char_mats[index].color = Color.white;
  }

  /// <summary>
  /// Starts the carousel at the saved characterIndex. The centering itself happens later, in
  /// CenterOn.
  /// </summary>
  private void InitButton()
  {
    // UI 정보 초기화
    currentIndex = RecordManager.instance.characterIndex;
    textLabel.text = (currentIndex + 1).ToString() + "/" + _children.Count.ToString();
    nameLabel.text = names[currentIndex];
  }

  private void UpdateButton()
  {
    if (RecordManager.instance.HaveCharacter(currentIndex))
    {
      buyButton.SetActive(false);
      selectButton.SetActive(true);
    }

    else
    {
      buyButton.SetActive(true);
      selectButton.SetActive(false);
    }
  }

  /// <summary>
  /// Commits the on-screen character and starts the game. The music cue is CHARACTER value index +
  /// 1, so character 0 plays CHARACTER value 1.
  /// </summary>
  public void UpdateCharacter()
  {

    RecordManager.instance.characterIndex = currentIndex;
    GameManager.instance.PlayGame();

    if (SoundManager.instance)
    {
      SoundManager.instance.PlayMusic((CHARACTER)(RecordManager.instance.characterIndex + 1));
    }

  }

}
