using System.Collections;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Takes a screenshot for sharing and hands it to a sharing app. TakeScreenshot reads the
	/// finished frame into savedImage (and its PNG bytes); Clear lets it go.
	/// </summary>
	public static class CaptureScreenUtil
	{
		static byte[] s_imageBytes;

		public static Texture2D savedImage { get; private set; }

		public static bool saveSucceeded { get; private set; }

		/// <summary>Whether the sharing app reported the post as done.</summary>
		public static bool shareActionSucceeded { get; private set; }

		public static IEnumerator TakeScreenshot()
		{
			Clear();
			// The frame has to be drawn completely before it is read.
			yield return new WaitForEndOfFrame();

			int width = Screen.width;
			int height = Screen.height;
			Texture2D texture = new Texture2D(width, height);
			texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			texture.Apply();
			savedImage = texture;
			s_imageBytes = texture.EncodeToPNG();
			saveSucceeded = s_imageBytes != null && s_imageBytes.Length > 0;
		}

		/// <summary>The screenshot as PNG, or null when none was taken.</summary>
		public static byte[] GetImageBytes()
		{
			return s_imageBytes;
		}

		/// <summary>
		/// Hands the text and the screenshot to the Twitter app (the caller has checked
		/// SocialUtil.twitterInstalled). This platform has no such app to hand them to, so
		/// nothing is posted.
		/// </summary>
		public static IEnumerator PostTwitter(string in_message, string in_url)
		{
			shareActionSucceeded = false;
			yield break;
		}

		/// <summary>Hands the text and the screenshot to the LINE app; as with Twitter, nothing is posted here.</summary>
		public static IEnumerator PostLine(string in_message)
		{
			shareActionSucceeded = false;
			yield break;
		}

		public static void Clear()
		{
			if (savedImage != null)
			{
				Object.Destroy(savedImage);
			}
			savedImage = null;
			s_imageBytes = null;
			saveSucceeded = false;
		}
	}
}
