/*
 * Runs a spinning-wheel popup tied to a level number, plus ad prompts. Update turns the wheel
 * while _isStart is set. After a rewarded video, OnShowVideoCallBack calls RotateBadReturn, which
 * picks one of six sectors, spins faster, stops, and eases the wheel into that sector. GetBad then
 * shows one of three result sprites, and a tips prompt leads to character selection for
 * LevelNumber. _confirm holds one pending action for the tips page, and adType records which flow
 * a video callback belongs to.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HappyZhuanPanController : MonoBehaviour {

	public static int LevelNumber;

	[SerializeField]
	private Transform _bg;
	[SerializeField]
	private Transform _zhuanpan;
	[SerializeField]
	private Transform _zhuanpanList;
	[SerializeField]
	private Transform _nextTo;
	[SerializeField]
	private Transform _getBad;
	[SerializeField]
	private Sprite[] _getBadSprites;
	[SerializeField]
	private GameObject _showAdMassageWindow;
	[SerializeField]
	public GameObject MoreBtn;
	public GameObject TipsPage;

	private int _number;
	private float _rotation;
	private bool _isStart = true;
	private float _rotateSpeed = 100;
	private string _btnName;
	private delegate void ConfirmAction();
	private ConfirmAction _confirm;

	public delegate void MyDelegateCb(string name);
	public static MyDelegateCb unlockCallBack;

	public DefaultCharacterSelectionScreen _dcss;

	private string adType=string.Empty;

	private void OnEnable () {
		_zhuanpanList.gameObject.SetActive (false);
		_nextTo.gameObject.SetActive (false);
		_getBad.gameObject.SetActive (false);
		_showAdMassageWindow.SetActive (false);
	}

	private void Update(){
		if (_isStart)
		{
			_zhuanpan.Rotate(0, 0, _rotateSpeed*Time.deltaTime);
		}
	}
	public void StartZhuanPan (int number){
		// The coroutine only toggles UI and never reads LevelNumber, so assigning it afterwards is
		// harmless.
		StartCoroutine (StartZhuanPan ());
		LevelNumber = number;
		Debug.Log ("LevelNumber"+LevelNumber);

	}
	private IEnumerator StartZhuanPan(){
		_zhuanpanList.gameObject.SetActive (true);
		_nextTo.gameObject.SetActive (false);
		_getBad.gameObject.SetActive (false);
		_showAdMassageWindow.SetActive (false);
		_bg.gameObject.SetActive(true);
		_isStart = true;
		_rotateSpeed = 100;
		yield return new WaitForSeconds (2f);
		_nextTo.gameObject.SetActive (true);
	}
	public void RotateBad(){
		OpenTips (3, true);
		_confirm = delegate {
			adType="rotate";
			ExternalAndroidController.Inter.ObAd("video");
		};
	}
	public void RotateBadReturn(){
		StopCoroutine (StartZhuanPan ());
		// Stops any pending StartZhuanPan wait or earlier spin so its later steps can't act on
		// this spin.
		StopAllCoroutines ();
		// The integer Range excludes its maximum, so _number is 0 to 5, and each case is a
		// 60-degree band. For example, case 3 gives 135 to 195 degrees, and case 0 gives -45 to
		// 15.
		_number = Random.Range (0, 6);
		switch (_number) {
		case 0:
			_rotation = Random.Range (0 - 45f, 0 + 15f);
			break;
		case 1:
			_rotation = Random.Range (0 + 15f, 60 + 15f);
			break;
		case 2:
			_rotation = Random.Range (60 + 15f, 120 + 15f);
			break;
		case 3:
			_rotation = Random.Range (120 + 15f, 180 + 15f);
			break;
		case 4:
			_rotation = Random.Range (180 + 15f, 240 + 15f);
			break;
		case 5:
			_rotation = Random.Range (240 + 15f, 300 + 15f);
			break;
		}
		Debug.Log ("Number:" + _number + " ; Rotate:" + _rotation); 
		StartCoroutine (RotateBad (2f));
	}
	/// <summary>
	/// Update keeps spinning at 180 degrees per second for time seconds. Clearing _isStart then
	/// stops Update, so it no longer turns the wheel while iTween eases it to _rotation.
	/// </summary>
	private IEnumerator RotateBad(float time){
		_rotateSpeed = 180f;
		yield return new WaitForSeconds (time);
		_isStart = false;
		// When the one-second elastic ease ends, iTween calls GetBad on this object by name.
		iTween.RotateTo (_zhuanpan.gameObject, iTween.Hash ("z", _rotation, "time", 1f, "easeType", iTween.EaseType.easeOutElastic, "loopType", "none", "oncomplete", "GetBad", "oncompletetarget", this.gameObject));
	}
	public void GetBad(){
		_zhuanpanList.gameObject.SetActive (false);
		_getBad.gameObject.SetActive (true);

		// Sectors n and n+3 share a sprite, so the six sectors give three outcomes.
		switch (_number) {
		case 0:
		case 3:
			_getBad.GetComponent<Image> ().sprite = _getBadSprites [0];
			break;
		case 1:
		case 4:
			_getBad.GetComponent<Image> ().sprite = _getBadSprites [1];
			break;
		case 2:
		case 5:
			_getBad.GetComponent<Image> ().sprite = _getBadSprites [2];
			break;
		}

		StartCoroutine (CloseGetBadWindow ());
	}
	public void CloseBad(){
		_nextTo.gameObject.SetActive (false);
		_bg.gameObject.SetActive (false);
		_dcss.TrySelectCharacter (LevelNumber);
	}
	/// <summary>
	/// Two seconds after the result appears, it shows tip 2 with the plain yes button. Confirming
	/// that tip selects the character.
	/// </summary>
	private IEnumerator CloseGetBadWindow(){
		yield return new WaitForSeconds (2f);
		_getBad.gameObject.SetActive (false);
		_bg.gameObject.SetActive (false);
        OpenTips (2, false);
		_confirm = delegate {
			_dcss.TrySelectCharacter (LevelNumber);
		};
	}
	public void ShowAdMessage(string btnName){
		_btnName = btnName;
		_showAdMassageWindow.SetActive (true);
	}
	public void ShowAdToUnlockLevel(){
		adType = "level";
		ExternalAndroidController.Inter.ObAd("video");
		_showAdMassageWindow.SetActive (false);
	}
	public void MoreGame(){
        ExternalAndroidController.Inter.UserDefined("MoreGame", "0");
    }
    public void OBInsAd() {
        ExternalAndroidController.Inter.ObAd();
    }
    /// <summary>
    /// Hides all three texts and both buttons, then shows only the text matching textNum. Any value
    /// other than 1 to 3 shows no text. It also shows either the video yes button or the plain one,
    /// and always requests an ad.
    /// </summary>
    public void OpenTips(int textNum, bool isVideo)
    {
        TipsPage.SetActive(true);
        GameObject text1 = TipsPage.transform.Find("tips").Find("text-01").gameObject;
        text1.SetActive(false);
        GameObject text2 = TipsPage.transform.Find("tips").Find("text-02").gameObject;
        text2.SetActive(false);
        GameObject text3 = TipsPage.transform.Find("tips").Find("text-03").gameObject;
        text3.SetActive(false);
        GameObject btnY = TipsPage.transform.Find("btns").Find("yes").gameObject;
        btnY.SetActive(false);
        GameObject btnYV = TipsPage.transform.Find("btns").Find("yes-v").gameObject;
        btnYV.SetActive(false);

        if (textNum == 1)
        {
            text1.SetActive(true);
        }
        if (textNum == 2)
        {
            text2.SetActive(true);
        }
        if (textNum == 3)
        {
            text3.SetActive(true);
        }
        btnY.SetActive(!isVideo);
        btnYV.SetActive(isVideo);
        
        ExternalAndroidController.Inter.ObAd();
    }
    public void Onclick_Confirm() {
        TipsPage.SetActive(false);
        if (_confirm!=null) {
            _confirm();
            // Cleared after running so that repeated clicks don't repeat the action.
            _confirm = null;
        }
    }
    public void Onclick_Clesr() {
        TipsPage.SetActive(false);
        _confirm = null;
    }
    /// <summary>
    /// For "level", it unlocks the button name saved by ShowAdMessage and shows tip 1. For
    /// "rotate", it performs the spin.
    /// </summary>
    public void OnShowVideoCallBack() {
        if (adType == "level")
        {
            unlockCallBack(_btnName);
            OpenTips(1, false);
        }
        else if (adType == "rotate")
        {
            RotateBadReturn();
        }
    }
}
