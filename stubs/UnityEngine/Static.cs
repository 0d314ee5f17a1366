// Stand-in for Unity's engine, not Unity: time, input, randomness, settings and saved values.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		// Every frame is 1/60 s of game time; no frame waits on the clock.
		public static float deltaTime {
			get { return 1f / 60f; }
		}
	}

	public static class Input {
		internal static bool tapped;

		// True during the frame after the host taps.
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && tapped;
		}
	}

	public static class Application {
		public static int targetFrameRate;
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		public static float value {
			get { return (float)generator.NextDouble(); }
		}

		// The maximum is left out.
		public static int Range(int min, int max) {
			return min < max ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + value * (max - min);
		}
	}

	// Values live in a plain text file, a "key<TAB>value" line each, written as they are set, so
	// they outlive the program.
	public static class PlayerPrefs {
		// The host and the tests may point it elsewhere; it defaults to the working directory.
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> read() {
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int tab = line.LastIndexOf('\t');
					values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
				}
			}
			return values;
		}

		public static int GetInt(string key) {
			return read().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> values = read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + pair.Value));
		}

		// SetInt has written the file already.
		public static void Save() {}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
