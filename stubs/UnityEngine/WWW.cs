// Engine stand-in (UnityEngine): WWW never reaches the network here; it is done at once with an error set.
// WWWForm builds real form data: application/x-www-form-urlencoded, or multipart/form-data once binary data is added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url) { this.url = url; }
		/// <summary>
		/// The form, post data and headers in these constructors are ignored here, unlike Unity,
		/// where a form or post data turns the request into a POST of that data.
		/// </summary>
		public WWW(string url, WWWForm form) { this.url = url; }
		public WWW(string url, byte[] postData) { this.url = url; }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { this.url = url; }

		public string url { get; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return "The engine stand-in makes no WWW requests"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public override bool keepWaiting { get { return false; } }
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<(string name, byte[] data, string fileName, string mimeType)> m_fields = new List<(string, byte[], string, string)>();
		bool m_multipart;
		readonly string m_boundary = "StandinBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { m_fields.Add((fieldName, e.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\"")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_multipart = true;
			m_fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				return new Dictionary<string, string>
				{
					{ "Content-Type", m_multipart ? "multipart/form-data; boundary=\"" + m_boundary + "\"" : "application/x-www-form-urlencoded" }
				};
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				if (!m_multipart)
				{
					List<string> parts = new List<string>();
					foreach (var f in m_fields) parts.Add(Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)));
					return Encoding.UTF8.GetBytes(string.Join("&", parts));
				}
				foreach (var f in m_fields)
				{
					StringBuilder head = new StringBuilder();
					head.Append("--").Append(m_boundary).Append("\r\n");
					head.Append("Content-Disposition: form-data; name=\"").Append(f.name).Append('"');
					if (f.fileName != null) head.Append("; filename=\"").Append(f.fileName).Append('"');
					head.Append("\r\nContent-Type: ").Append(f.mimeType).Append("\r\n\r\n");
					byte[] h = Encoding.UTF8.GetBytes(head.ToString());
					ms.Write(h, 0, h.Length);
					ms.Write(f.data, 0, f.data.Length);
					ms.Write(new byte[] { 13, 10 }, 0, 2);
				}
				byte[] end = Encoding.UTF8.GetBytes("--" + m_boundary + "--\r\n");
				ms.Write(end, 0, end.Length);
				return ms.ToArray();
			}
		}
	}
}
