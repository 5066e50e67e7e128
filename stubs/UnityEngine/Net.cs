// Stand-in for the Unity engine's Ping, WWW and WWWForm, not the engine itself: they do the real
// work in the background, an ICMP echo and an HTTP form post.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine {

	public class Ping {
		private volatile bool done;
		private volatile int ms = -1;

		public Ping(string address) {
			Stopwatch watch = Stopwatch.StartNew();
			Task.Run(() => {
				try {
					using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping()) {
						if (ping.Send(address).Status == IPStatus.Success) ms = Math.Max(1, (int)watch.ElapsedMilliseconds);
					}
				}
				catch (Exception) {
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		// Whole milliseconds to the reply; -1 without one.
		public int time { get { return ms; } }
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW {
		private static HttpClient client = new HttpClient();
		private volatile bool done;

		public WWW(string url, WWWForm form) {
			Task.Run(async () => {
				try {
					HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) {
					error = e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string error { get; private set; }
		public string text { get; private set; }
	}
}
