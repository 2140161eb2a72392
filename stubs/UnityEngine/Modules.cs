// Stand-in for Unity's UI, scene manager and advertisement service, not the services themselves.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// destroys the loaded scene and loads the one that the host registered under that index
		public static void LoadScene (int sceneBuildIndex) => Engine.Load (sceneBuildIndex);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// how the viewer ends the advert: watched to the end, unless a test sets Skipped or Failed
		public static ShowResult result = ShowResult.Finished;

		/// <summary>
		/// IsReady is always true here, whatever the placement.
		/// </summary>
		public static bool IsReady (string placementId) => true;

		public static void Show (string placementId, ShowOptions showOptions)
		{
			Console.WriteLine ("advert " + placementId + " shown");
			showOptions.resultCallback (result);
		}
	}
}
