// The start: plays the part of the engine's player on a phone. It loads scene 0, runs the player
// loop in simulated frames of 1/60 s, and turns typed commands into the touches and button calls a
// player would make, printing one status line after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Session
	{
		/// <summary>
		/// Every touch presses here first; a release at the same point counts as a tap, and a
		/// release offset from it as a swipe or drag.
		/// </summary>
		static readonly Vector3 centre = new Vector3(360, 640, 0);
		public string lastURL = "";
		public bool ended;

		/// <summary>Starts the program from scene 0 and runs it until the title shows.</summary>
		public Session()
		{
			Engine.Reset();
			Spawner.Reset();
			VoxelBusters.NativePlugins.NPBinding.Reset();
			Scenes.Register();
			Application.urlOpened = url => { lastURL = url; Console.WriteLine("open url: " + url); };
			Application.quitting = () => ended = true;
			Engine.LoadScene(0);
			Console.WriteLine(Status());
			// Runs at most 1800 frames, stopping as soon as GameManager exists and its state is
			// TITLE; if that never happens, the session still starts with whatever state the
			// frames left.
			for (int i = 0; i < 60 * 30 && (GameManager.instance == null || GameManager.instance.state != GAMESTATE.TITLE); i++)
				Engine.Frame();
		}

		/// <summary>
		/// Stops early once ended is set, for example by Application.quitting during a frame.
		/// </summary>
		void Frames(int count) { for (int i = 0; i < count && !ended; i++) Engine.Frame(); }

		/// <summary>
		/// Press and release each take one whole frame, so the game sees the pointer go down and
		/// come up in separate updates.
		/// </summary>
		void Touch(Vector3 release)
		{
			Input.SetPointer(true, centre);
			Frames(1);
			Input.SetPointer(false, release);
			Frames(1);
		}

		/// <summary>Runs one typed command and returns the status line.</summary>
		public string Command(string line)
		{
			// An empty or blank line yields no words, so the verb falls back to "state" and only
			// the status is printed.
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0] : "state";
			switch (verb)
			{
				case "tap": Touch(centre); break;
				case "swipe":
					// With no direction word the offset is zero, like a tap; "back" maps to down,
					// and any word other than left, right or back maps to up. For example "swipe
					// left" releases at (160, 640, 0).
					Vector3 way = words.Length < 2 ? Vector3.zero : words[1] == "left" ? Vector3.left : words[1] == "right" ? Vector3.right : words[1] == "back" ? Vector3.down : Vector3.up;
					Touch(centre + way * 200f);
					break;
				// The two words are x and y offsets from centre, parsed with the current culture.
				case "drag": Touch(centre + new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0)); break;
				case "esc": Input.PressKey(KeyCode.Escape); Frames(1); break;
				// Seconds become frames rounded to the nearest whole frame: "wait 0.5" runs 30
				// frames.
				case "wait": Frames((int)Math.Round(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
				// Click returns an error text, or null once the call ran, in which case the status
				// is printed instead.
				case "click": return Click(words[1]) ?? Status();
				case "state": break;
				case "quit": ended = true; break;
				default: return "unknown command: " + verb;
			}
			return Status();
		}

		string Click(string target)
		{
			string[] parts = target.Split('.');
			// The target is "Type.Method": a type in the game's assembly and a public method of it
			// that takes no arguments.
			Type type = typeof(GameManager).Assembly.GetType(parts[0]);
			MethodInfo method = type == null || parts.Length < 2 ? null : type.GetMethod(parts[1], Type.EmptyTypes);
			if (method == null) return "no button " + target;
			// Takes the first object of that type found; the ! test uses Unity's own null check on
			// the result.
			UnityEngine.Object owner = UnityEngine.Object.FindObjectOfType(type);
			if (!owner) return "no active " + parts[0];
			// An exception thrown by the button's method is logged, and the frame after it still
			// runs.
			try { method.Invoke(owner, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			Frames(1);
			return null;
		}

		/// <summary>Game state, pause state, player, score, best and coin labels, active menus, tutorial prompt, prize won, shop labels, last URL.</summary>
		public string Status()
		{
			GameManager gm = GameManager.instance;
			// Scene 0, or a scene with no GameManager yet, gets only this short line.
			if (Application.loadedLevel == 0 || !gm) return "scene " + Application.loadedLevel + ": logo";
			RecordManager rm = RecordManager.instance;
			Vector3 p = Player.instance.transform.position;
			StringBuilder s = new StringBuilder();
			s.AppendFormat("state={0} pause={1} player=({2:0.##},{3:0.##},{4:0.##}) score={5} best={6} coins={7} menus=[",
				gm.state, gm.pauseState, p.x, p.y, p.z, rm.scoreText.text, rm.bestScoreLabel.text, rm.coinLabel.text);
			List<string> menus = new List<string>();
			// Each public GameManager field holding an active GameObject is listed by its field
			// name.
			foreach (FieldInfo f in typeof(GameManager).GetFields())
			{
				GameObject g = f.GetValue(gm) as GameObject;
				if (g != null && g.activeInHierarchy) menus.Add(f.Name);
			}
			if (gm.newGameLinkImage.mainObject.activeInHierarchy) menus.Add("newGameLink");
			if (gm.resumeCountObj.gameObject.activeInHierarchy) menus.Add("resumeCount " + gm.resumeCountObj.spriteName);
			TutorialManagert tutorials = TutorialManagert.instance;
			if (tutorials.tuto1.activeInHierarchy) menus.Add("tuto1");
			if (tutorials.tuto2.activeInHierarchy) menus.Add("tuto2");
			BonusCharacter prize = gm.openCharacter.GetComponent<BonusCharacter>();
			if (prize.nameLabel.gameObject.activeInHierarchy) menus.Add("prize " + prize.nameLabel.text + (prize.newObject.activeInHierarchy ? " new" : ""));
			if (gm.freeGiftWaitLabel.gameObject.activeInHierarchy) menus.Add("\"" + gm.freeGiftWaitLabel.text + "\"");
			s.Append(string.Join(",", menus)).Append("]");
			ShopMenu shop = (ShopMenu)UnityEngine.Object.FindObjectOfType(typeof(ShopMenu));
			if (shop) s.AppendFormat(" shop={0} {1} buy={2}", shop.textLabel.text, shop.nameLabel.text, shop.buyButton.activeSelf);
			if (lastURL != "") s.Append(" url=" + lastURL);
			return s.ToString();
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			Session session = new Session();
			Console.WriteLine(session.Status());
			string line;
			// Reading stops at end of input or once the session has ended.
			while (!session.ended && (line = Console.ReadLine()) != null)
				Console.WriteLine(session.Command(line));
			return 0;
		}
	}
}
