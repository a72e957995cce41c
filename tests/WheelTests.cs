using System.IO;
using UnityEngine;
using Xunit;

// One class: the tests share the engine stand-in, so they run one at a time.
public class WheelTests {
	private GameObject _root = Program.Build ();

	private void Shows (string part) => Assert.Contains (part, Program.Screen (_root));

	private float Angle => float.Parse (Program.Screen (_root).Split (' ') [1]);

	// Gives what the press logged.
	private string Press (string method, object value = null){
		StringWriter log = new ();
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
}
