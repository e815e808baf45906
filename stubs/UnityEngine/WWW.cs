// Part of the engine stand-in: stands in for the engine's WWW download: file:// from disk, http(s):// through
// HttpClient in the background, so frames keep running while it is under way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A download (GET, or POST with postData); poll isDone or yield it from a coroutine.</summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient s_client = new HttpClient();

		private readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		private volatile bool m_done;
		private int m_visibleFrame = -1;
		private byte[] m_bytes = new byte[0];
		private string m_error;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			if (url.StartsWith("file://"))
			{
				string path = new Uri(url).LocalPath;
				if (File.Exists(path))
				{
					m_bytes = File.ReadAllBytes(path);
				}
				else
				{
					m_error = "Couldn't open file " + path;
				}
				m_done = true;
				m_visibleFrame = 0;
			}
			else
			{
				Task.Run(() => Send(url, postData, headers));
			}
		}

		/// <summary>
		/// A file is done at once; a download finished in the background shows as done from the
		/// next frame on, as the engine updates its downloads between frames.
		/// </summary>
		public bool isDone
		{
			get
			{
				if (!m_done)
				{
					return false;
				}
				if (m_visibleFrame < 0)
				{
					m_visibleFrame = EngineRuntime.s_frame + 1;
				}
				return EngineRuntime.s_frame >= m_visibleFrame;
			}
		}

		/// <summary>Null on success; else what went wrong (e.g. "404 Not Found").</summary>
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return TextAsset.Decode(bytes); } }

		/// <summary>Abandons a download under way.</summary>
		public void Dispose()
		{
			m_cancel.Cancel();
		}

		private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				// One connection a request, so no request goes out on a connection its server has
				// since closed.
				request.Headers.ConnectionClose = true;
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> header in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
						{
							request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
				}
				using (HttpResponseMessage response = await s_client.SendAsync(request, m_cancel.Token))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync(m_cancel.Token);
					if (!response.IsSuccessStatusCode)
					{
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
			m_done = true;
		}
	}
}
