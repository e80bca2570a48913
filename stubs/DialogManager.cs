// Stand-in for the native dialog plug-in: shown dialogs queue and stay open until the host answers them.
using System;
using System.Collections.Generic;

public class DialogManager
{
	private static DialogManager instance;
	public static DialogManager Instance
	{
		get { return instance ?? (instance = new DialogManager()); }
	}

	private class Dialog
	{
		public string Text;
		public Action<bool> Callback;
	}

	private readonly Queue<Dialog> open = new Queue<Dialog>();
	private string decideLabel = "OK", cancelLabel = "Cancel";

	// A submit dialog has no close button, so the close label goes unused.
	public void SetLabel(string decide, string cancel, string close)
	{
		decideLabel = decide;
		cancelLabel = cancel;
	}

	public void ShowSubmitDialog(string title, string message, Action<bool> callback)
	{
		open.Enqueue(new Dialog { Text = title + ": " + message + " [" + decideLabel + "/" + cancelLabel + "]", Callback = callback });
	}

	// Host side: the open dialog (null when none) and its answer.
	public string Current
	{
		get { return open.Count > 0 ? open.Peek().Text : null; }
	}

	public void Answer(bool decide)
	{
		open.Dequeue().Callback(decide);
	}
}
