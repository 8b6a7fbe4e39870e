/*
 * Forwards each OnGUI pass to the Reporter component found in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;

	private void Awake() {
		reporter = gameObject.GetComponent<Reporter> ();
	}

	private void OnGUI() {
		reporter.OnGUIDraw ();
	}
}
