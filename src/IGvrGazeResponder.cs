/// <summary>
/// Callbacks for gaze entering, leaving and triggering on an object.
/// </summary>
public interface IGvrGazeResponder
{
	void OnGazeEnter();
	void OnGazeExit();
	void OnGazeTrigger();
}
