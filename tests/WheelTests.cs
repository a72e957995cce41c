/*
 * Each test builds its own scene, presses messages on the root while capturing the console, runs
 * frames and checks the text of Program.Screen; behaviours of earlier scenes stay in the stub's
 * static list and keep getting frames, and PlayerPrefs.txt is one file for all tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

// In one class, as they share the stand-in.
public class WheelTests {
	private GameObject _root = Program.Build ();

	private void Shows (string part) => Assert.Contains (part, Program.Screen (_root));

	private float Angle => float.Parse (Program.Screen (_root).Split (' ') [1]);

	private string Press (string method, object value = null){
		StringWriter log = new ();
		// Debug.Log writes to the console, so the returned text is what this press logged.
		System.Console.SetOut (log);
		_root.SendMessage (method, value);
		return log.ToString ().Trim ();
	}

	[Fact]
	public void StartZhuanPanShowsTheWheelAndCloseBadSkipsToTheCharacterSelection (){
		Press ("StartZhuanPan", 2);
		float angle = Angle;
		Shows ("(bg(zhuanpanList(zhuanpan)) Level1");
		Time.RunFrames (2);
		Assert.NotEqual (angle, Angle);
		Shows ("(bg(zhuanpanList(zhuanpan) nextTo) Level1");
		Assert.Equal ("TrySelectCharacter 2", Press ("CloseBad"));
		Shows ("HappyZhuanPan(Level1");
	}

	[Fact]
	public void AVideoSpinsTheWheelToAPrizeThenOpensTheCharacterSelection (){
		Press ("StartZhuanPan", 2);
		Assert.Equal ("ObAd interstitial", Press ("RotateBad"));
		Shows ("TipsPage(tips(text-03) btns(yes-v))");
		string spin = Press ("Onclick_Confirm");
		// The digit after Number: in the logged line, say 4, is the slot the test then expects the
		// wheel to land on.
		int number = spin [spin.IndexOf ("Number:") + 7] - '0';
		Time.RunFrames (3.5f);
		// With 4, (Angle - 240 + 45 + 720) % 360 lies in 0 to 60 only for angles 195 to 255, and
		// the prize shown is prize1.
		Assert.InRange ((Angle - 60 * number + 45 + 720) % 360, 0, 60);
		Shows ("prize prize" + number % 3 + " | HappyZhuanPan(bg(getBad) Level1");
		Time.RunFrames (2);
		Shows ("HappyZhuanPan(TipsPage(tips(text-02) btns(yes)) Level1");
		Assert.Equal ("TrySelectCharacter 2", Press ("Onclick_Confirm"));
		Assert.Empty (Press ("Onclick_Confirm"));
		// Opened again, it spins idle.
		Press ("StartZhuanPan", 2);
		float angle = Angle;
		Time.RunFrames (1);
		Assert.Equal ((angle + 100) % 360, Angle % 360);
	}

	[Fact]
	public void MoreGamesAndTheInterstitialReachTheBridgeAndAnUnaskedVideoChangesNothing (){
		Assert.Equal ("UserDefined MoreGame 0", Press ("MoreGame"));
		Assert.Equal ("ObAd interstitial", Press ("OBInsAd"));
		Assert.Empty (Press ("OnShowVideoCallBack"));
	}

	[Fact]
	public void AVideoUnlocksTheLevelAskedForUntilTheNextLaunch (){
		File.Delete ("PlayerPrefs.txt");
		Press ("RotateBad");
		Assert.Empty (Press ("Onclick_Clesr"));
		// 0.1 seconds rounds to 3 frames of 1/32 s, so Start has run on the active behaviours.
		Time.RunFrames (0.1f);
		Shows ("Level1[locked](Lock1) Level2[locked](Lock2) Level3[locked](Lock3)");
		Press ("ShowAdMessage", "Lock2");
		Shows ("adMessageWindow");
		Assert.StartsWith ("ObAd video", Press ("ShowAdToUnlockLevel"));
		Shows ("(bg TipsPage(tips(text-01) btns(yes)) Level1[locked](Lock1) Level2 Level3[locked](Lock3) char");
		// The spin turned down stays undone.
		Assert.Empty (Press ("Onclick_Confirm"));
		// A second Build stands for the next launch, with PlayerPrefs.txt kept.
		_root = Program.Build ();
		Time.RunFrames (0.1f);
		Shows ("Level1[locked](Lock1) Level2 Level3[locked](Lock3)");
	}
}
