/*
 * Exercises dialogs and the web view window end to end. They are opened through the factories or
 * UiManager commands, and the engine is stepped with EngineHost.RunUntil until each reports
 * Opened. Taps are then simulated, and the tests check the recorded result, the close callback
 * count and the web view registration, and that no UI remains forefront. The constructor maps
 * prefab names to component types and creates the resident UiManager that each test relies on,
 * while World resets the engine and collects logged errors.
 */
using System.Collections.Generic;
using Framework;
using Telrorex;
using UnityEngine;
using Xunit;
using UiManager = Telrorex.UiManager;
using UiWindow = Framework.UiWindow;

namespace Tests
{
	public class UiTests : World
	{
		public UiTests()
		{
			// Each open request is resolved by prefab name, so these registrations decide which
			// component type the factories instantiate.
			EngineHost.RegisterPrefab("DialogYesNo", typeof(Dialog2Buttons));
			EngineHost.RegisterPrefab("DialogConfirmation", typeof(Telrorex.UiDialog));
			EngineHost.RegisterPrefab("DialogError", typeof(DialogButton));
			EngineHost.RegisterPrefab("WindowWebView", typeof(WindowWebView));
			GameObject resident = new GameObject("UiManager");
			Object.DontDestroyOnLoad(resident);
			resident.AddComponent<UiManager>();
		}

		static string text(Component in_root, string in_child)
		{
			return in_root.transform.Find(in_child).GetComponent<UILabel>().text;
		}

		[Fact]
		public void YesNoDialogOpensAnswersAndCloses()
		{
			int closed = 0;
			UiDialogHandle handle = new UiDialogFactory.Builder2Buttons
			{
				dialogType = eDialog.YesNo,
				title = "[D]Delete?",
				message = "All of it",
				buttonNo = "Keep",
				buttonYes = "Delete",
				closeDelegate = () => closed++,
			}.Create();
			Framework.UiDialog dialog = handle.Instance;

			Assert.True(EngineHost.RunUntil(() => dialog.Opened, 100));
			// The title is expected without its leading [D] marker, while the message passes
			// through unchanged.
			Assert.Equal("Delete?", dialog.title);
			Assert.Equal("All of it", dialog.message);
			Assert.Equal("Delete", text(dialog, "m_buttonYes"));
			Assert.True(handle.IsWaitingForResponse);

			Assert.True(EngineHost.Tap("_yesButton"));
			// The result is read only after the simulated touch has been released.
			Assert.True(EngineHost.RunUntil(() => !EngineHost.Touching, 10));
			Assert.Equal(UiDialogHandle.eResult.Yes, handle.Result);
			// Unity's overloaded equality makes the destroyed dialog compare equal to null.
			Assert.True(EngineHost.RunUntil(() => dialog == null, 100));
			Assert.Equal(1, closed);
			Assert.Null(Framework.UiManager.GetForefrontUI());
			Assert.Empty(errors);
		}

		[Fact]
		public void WebViewWindowIsPushedOpensAndCloses()
		{
			UiWindowHandle handle = UiWindowFactory.OpenWebView("News", "http://news.invalid/", null, false, null, true);
			WindowWebView window = (WindowWebView)handle.Instance;

			Assert.True(EngineHost.RunUntil(() => window.Opened, 100));
			Assert.Equal("News", window._titleLabel.text);
			Assert.Equal("http://news.invalid/", window.url);
			// While the window is open, its handle is listed in TelrorexComm.WebViewHandle, and
			// closing through OnPushClose removes it.
			Assert.Contains(handle, TelrorexComm.WebViewHandle);

			window.OnPushClose();
			Assert.True(EngineHost.RunUntil(() => window == null, 100));
			Assert.DoesNotContain(handle, TelrorexComm.WebViewHandle);
			Assert.Null(Framework.UiManager.GetForefrontUI());
			Assert.Empty(errors);
		}

		[Fact]
		public void CommandsRunOneAtATimeAndCloseTheForemostOpenedFirst()
		{
			UiWindowHandle web = UiWindowFactory.OpenWebView("News", "http://news.invalid/");
			UiDialogHandle confirm = UiDialogFactory.OpenConfirmation("A", "a");
			UiDialogHandle yesNo = UiDialogFactory.OpenYesNo("B", "b");
			UiWindow[] uis = { web.Instance, confirm.Instance, yesNo.Instance };
			List<UiWindow> opened = new List<UiWindow>();
			// Each UI is recorded the first time it reports Opened, so the list order is the order
			// in which they finished opening, and that must match the request order.
			Assert.True(EngineHost.RunUntil(() =>
			{
				foreach (UiWindow ui in uis)
				{
					if (ui.Opened && !opened.Contains(ui)) opened.Add(ui);
				}
				return opened.Count == uis.Length;
			}, 100));
			Assert.Equal(uis, opened);

			// Home's close button closes the foremost opened UI; closing every window and opening
			// another leaves the pushed window, and the new one opens once the others are gone.
			Assert.Same(yesNo, Framework.UiManager.CommandReq(Framework.UiManager.eCommand.Close));
			Framework.UiManager.CommandReq(Framework.UiManager.eCommand.AllClose);
			UiDialogHandle error = UiDialogFactory.OpenError("C", "c", "OK");
			Assert.True(EngineHost.RunUntil(() => error.Instance.Opened, 100));
			Assert.True(yesNo.Instance == null && confirm.Instance == null);
			Assert.True(web.Instance.Opened);
			Assert.Empty(errors);
		}

		[Fact]
		public void DialogAnswerIsTheFirstButtonTappedOrNoneWhenClosed()
		{
			UiDialogHandle error = UiDialogFactory.OpenError("E", "e", "OK");
			Assert.True(EngineHost.RunUntil(() => error.Instance.Opened, 100));
			// Here the button object is tapped directly, and the boolean return is not checked.
			EngineHost.Tap(error.Instance.transform.Find("_confirmationButton").gameObject);
			Assert.True(EngineHost.RunUntil(() => error.Instance == null, 100));
			Assert.Equal(UiDialogHandle.eResult.Confirmation, error.Result);

			int closed = 0;
			UiDialogHandle yesNo = new UiDialogFactory.Builder2Buttons { dialogType = eDialog.YesNo, closeDelegate = () => closed++ }.Create();
			Assert.True(EngineHost.RunUntil(() => yesNo.Instance.Opened, 100));
			Assert.True(EngineHost.Tap("_noButton"));
			// The second tap lands after No was chosen, yet the result stays No and the close
			// callback runs only once.
			Assert.True(EngineHost.Tap("_yesButton"));
			Assert.True(EngineHost.RunUntil(() => yesNo.Instance == null, 100));
			Assert.Equal(UiDialogHandle.eResult.No, yesNo.Result);
			Assert.Equal(1, closed);

			UiDialogHandle unanswered = UiDialogFactory.OpenYesNo("Q", "q");
			Assert.True(EngineHost.RunUntil(() => unanswered.Instance.Opened, 100));
			// Closing without any tap ends the wait with the result None.
			unanswered.Close();
			Assert.True(EngineHost.RunUntil(() => !unanswered.IsWaitingForResponse, 100));
			Assert.Equal(UiDialogHandle.eResult.None, unanswered.Result);
			Assert.Empty(errors);
		}
	}
}
