// Stand-in for Unity's WWW and WWWForm: real HTTP GET and POST through HttpClient, and file:// reads. Reading
// isDone waits for the answer, so a run's frames do not depend on the network's speed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task mTask;
		byte[] mBytes = new byte[0];
		string mError;

		public string url { get; private set; }

		public WWW(string iUrl) : this(iUrl, null, null) { }
		public WWW(string iUrl, byte[] iPostData) : this(iUrl, iPostData, "application/x-www-form-urlencoded") { }
		public WWW(string iUrl, WWWForm iForm) : this(iUrl, iForm.data, iForm.mContentType) { }

		WWW(string iUrl, byte[] iPost, string iType)
		{
			url = iUrl;
			mTask = Task.Run(async () =>
			{
				try
				{
					if (iUrl.StartsWith("file://")) { mBytes = File.ReadAllBytes(new Uri(iUrl).LocalPath); return; }
					HttpResponseMessage aRes;
					if (iPost == null) aRes = await sClient.GetAsync(iUrl);
					else
					{
						var aBody = new ByteArrayContent(iPost);
						aBody.Headers.TryAddWithoutValidation("Content-Type", iType);
						aRes = await sClient.PostAsync(iUrl, aBody);
					}
					mBytes = await aRes.Content.ReadAsByteArrayAsync();
					if (!aRes.IsSuccessStatusCode) mError = (int)aRes.StatusCode + " " + aRes.ReasonPhrase;
				}
				catch (HttpRequestException e) when (e.InnerException is SocketException) { mError = "couldn't connect to host"; }
				catch (Exception e) { mError = e.Message; }
			});
		}

		/// <summary>
		/// Reading isDone blocks here until the request has ended, and it always gives true.
		/// Unity's isDone never blocks and reads false while the download runs.
		/// </summary>
		public bool isDone { get { mTask.Wait(); return true; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { mTask.Wait(); return mError; } }
		public byte[] bytes { get { mTask.Wait(); return mBytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		/// <summary>
		/// Dispose does nothing in this stub. Unity's Dispose stops a download that is still
		/// running.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string iText) { return Uri.EscapeDataString(iText).Replace("%20", "+"); }
		public static string UnEscapeURL(string iText) { return Uri.UnescapeDataString(iText.Replace('+', ' ')); }
	}

	// Fields only: url-encoded; with binary data: multipart/form-data.
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string>> mFiles = new List<Tuple<string, byte[], string>>();
		const string cBoundary = "wwwform-boundary-5f3a";
		internal string mContentType { get { return mFiles.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + cBoundary; } }

		public void AddField(string iName, string iValue) { mFields.Add(new KeyValuePair<string, string>(iName, iValue ?? "")); }
		public void AddBinaryData(string iName, byte[] iData, string iFileName) { mFiles.Add(Tuple.Create(iName, iData, iFileName)); }

		public byte[] data
		{
			get
			{
				var aOut = new StringBuilder();
				if (mFiles.Count == 0)
				{
					foreach (var f in mFields) aOut.Append(aOut.Length > 0 ? "&" : "").Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
					return Encoding.UTF8.GetBytes(aOut.ToString());
				}
				var aStream = new MemoryStream();
				Action<string> aWrite = s => { byte[] b = Encoding.UTF8.GetBytes(s); aStream.Write(b, 0, b.Length); };
				foreach (var f in mFields) aWrite("--" + cBoundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
				foreach (var f in mFiles)
				{
					aWrite("--" + cBoundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
					aStream.Write(f.Item2, 0, f.Item2.Length);
					aWrite("\r\n");
				}
				aWrite("--" + cBoundary + "--\r\n");
				return aStream.ToArray();
			}
		}
	}
}
