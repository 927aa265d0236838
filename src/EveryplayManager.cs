/*
 * A singleton whose recording calls do nothing, with start and stop always returning false, while
 * the replay analytics methods send Dispatcher events carrying the given method string, plus a
 * video id for uploads.
 */
using Core.Analytics;
using Core.Utils;

public class EveryplayManager : MonoSingleton<EveryplayManager>
{
	protected override void Init()
	{
	}

	public bool StartRecording()
	{
		return false;
	}

	public bool StopRecording()
	{
		return false;
	}

	public void ShowRecording()
	{
	}

	public void SendReplayPressedAnalyticEvent(string method)
	{
		Dispatcher.SendEvent("replay_moment_clicked", "method", method);
	}

	public void SendUploadAnalyticEvent(string method, int videoID)
	{
		Dispatcher.SendEvent("replay_moment_shared", new Dispatcher.Param[]
		{
			new Dispatcher.Param { name = "method", value = method },
			new Dispatcher.Param { name = "video_id", value = videoID }
		});
	}
}
