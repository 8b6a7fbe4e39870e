/*
 * Draws a rotating minimap of enemies around the player. Each frame the radar turns with the
 * player's heading. Every enemy in WaveManager's current list that lies within distance then gets
 * a pooled dot, placed by its XZ offset from the player. Dots not needed this frame are hidden
 * rather than destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Radar : MonoBehaviour {

	public Transform player;

	public float distance;
	public RectTransform radarT;
	public GameObject prefabUnit;

	private List<RectTransform> pointsT = new List<RectTransform>();
	private List<RawImage> pointsR = new List<RawImage>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 lEuler = radarT.eulerAngles;
        lEuler.z = player.eulerAngles.y;
		radarT.eulerAngles = lEuler;
		DrawNav(WaveManager.instance.curEnemyList);
	}
		
	private Vector3 ConvertToNavPosition(Vector3 pos ) {
        Vector3 lRadarPos;
		// Dividing the offset by distance maps the radar range to -1..1, which is then multiplied
		// by half the panel size; for example, with distance 50 and width 200, an enemy 25 units
		// along x sits 50 units right of centre.
		lRadarPos.x = (pos.x - player.position.x) / distance * radarT.sizeDelta.x * 0.5f;
		lRadarPos.y = (pos.z - player.position.z) / distance * radarT.sizeDelta.y * 0.5f;
		lRadarPos.z = 0;

		return lRadarPos;
	}

	private void  DrawNav(List<Enemy> enemylists) {
        for (int i = 0; i < enemylists.Count; i++) {
			if (Vector3.Distance(player.position, enemylists [i].transform.position) <= distance) {
                Vector3 lRadarPos = ConvertToNavPosition(enemylists [i].transform.position);
				RectTransform lRader = GetDrawPoint (i);
				// Clearing the local position first removes any leftover z offset before the
				// anchored x and y are set.
				lRader.transform.localPosition = Vector3.zero;
				Vector2 lpos = lRader.anchoredPosition;

				lpos.x = lRadarPos.x;
				lpos.y = lRadarPos.y;

				lRader.anchoredPosition = lpos;

			} else {
				NotUsePoint (i);
			}
		}

		// Dots past the current enemy count, left over from a frame with more enemies, are hidden.
		for (int i = enemylists.Count; i < pointsR.Count; i++) {
			NotUsePoint (i);
		}
	}

	private void NotUsePoint(int i) {
		if (i < pointsR.Count) {
			pointsR [i].enabled = false;
		}
	}

	private RectTransform GetDrawPoint(int i) {
		// Dots are pooled by index, and a new one is appended only when the pool is too short.
		if( pointsT.Count <= i) {// create new point
			GameObject ldrawPoint = GameObject.Instantiate(prefabUnit);
			ldrawPoint.transform.SetParent(radarT);
			ldrawPoint.SetActive(true);

			RectTransform lrt = ldrawPoint.GetComponent<RectTransform> ();
			RawImage lr = ldrawPoint.GetComponent<RawImage> ();

			lrt.anchoredPosition = new Vector3 (0, 0, 0); 
			lrt.localScale = new Vector3(1,1,1) ;
			lr.enabled = true;
			pointsT.Add (lrt);
			pointsR.Add (lr);
			return lrt;
		} else {
			pointsR [i].enabled = true;
			return pointsT [i];
		}	
	}

}
