using UnityEngine;

/// <summary>
/// Level carousel of the "Levels" screen: one plate in the centre, the others beside it, smaller
/// and without texts. A tap on a side plate centres it; a tap on the centre plate raises
/// OnLevelPlateClicked.
/// </summary>
public class ELTouchControl : MonoBehaviour {
	
	public EventListener evntListener;
	public Camera LevelsCamera;
	
	// In carousel order; each plate's initLevelsPlatesListIndex and dimention are set in the scene.
	public LevelPlate[] LevelPlates;
	
	public float PlatesSpacing = 1.2f;
	public float SidePlatesScale = 0.6f;
	
	public GameObject CenterLevelPlate;
	
	public delegate void LevelPlateClicked(LevelPlate lp);
	public event LevelPlateClicked OnLevelPlateClicked;
	
	private Ray ray;
	private RaycastHit hit;
	
	void Awake () {
		evntListener.OnScreenOneTouch_Ended += OnScreenOneTouch_Ended;
	}
	
	void Start () {
		if (Global.DeviceResolution == Resolutions.r_4x3){
			LevelsCamera.orthographicSize = Global.IPadLevelsSceneLevelsCameraSize_4x3;
		}
		
		// Registered anew on each visit, so GetNextLevelPlateInfo sees every plate once.
		Global.levelsInfo.Clear();
		int center = 0;
		for (int i = 0; i < LevelPlates.Length; i++){
			LevelPlate lp = LevelPlates[i];
			Global.createLevelInfo(lp);
			
			// Quadrogon atlases start at dimention 2 and 14; the H atlas holds the plates in order.
			if (Global.type == GameType.Quadrogon)
				lp.atlasImageIndex = lp.dimention <= 13 ? lp.dimention - 2 : lp.dimention - 14;
			else
				lp.atlasImageIndex = i;
			
			LevelResults lr = Global.GetLevelResults(lp.dimention, Global.gType);
			if (lr != null){
				lp.TimeTextYourResult.text = Global.GetTimeAsString(lr.time);
				lp.TimeTextBestResult.text = Global.GetTimeAsString(lr.bestTime);
				lp.ClicksTextYourResult.text = lr.extraClicksCount.ToString();
				lp.ClicksTextBestResult.text = lr.bestExtraClicksCount.ToString();
			}
			
			if (lp.initLevelsPlatesListIndex == Global.CenterLevelPlateIndex){
				center = i;
			}
		}
		Global.LevelPlatesCount = LevelPlates.Length;
		
		SetCenter(center);
	}
	
	public void OnScreenOneTouch_Ended(Touch touch){
		ray = LevelsCamera.ScreenPointToRay(touch.position);
		
		if (!Physics.Raycast(ray, out hit, LevelsCamera.orthographicSize + 1f)) return;
		
		LevelPlate lp = hit.collider.gameObject.GetComponent<LevelPlate>();
		if (lp == null) return;
		
		if (lp.gameObject == CenterLevelPlate){
			if (OnLevelPlateClicked != null){
				OnLevelPlateClicked(lp);
			}
		}
		else {
			SetCenter(System.Array.IndexOf(LevelPlates, lp));
		}
	}
	
	private void SetCenter(int center){
		CenterLevelPlate = LevelPlates[center].gameObject;
		
		for (int i = 0; i < LevelPlates.Length; i++){
			LevelPlate lp = LevelPlates[i];
			float scale = i == center ? 1f : SidePlatesScale;
			float alpha = i == center ? 1f : 0f;
			
			lp.transform.localPosition = new Vector3((i - center) * PlatesSpacing, lp.transform.localPosition.y, lp.transform.localPosition.z);
			lp.gameObject.GetComponent<exSprite>().scale = new Vector2(scale, scale);
			
			lp.Title.GetComponent<LevelPlateTextPoser>().ControlTitle(scale, alpha);
			lp.TimeTextYourResult.GetComponent<LevelPlateTextPoser>().ControlText(scale, alpha);
			lp.TimeTextBestResult.GetComponent<LevelPlateTextPoser>().ControlText(scale, alpha);
			lp.ClicksTextYourResult.GetComponent<LevelPlateTextPoser>().ControlText(scale, alpha);
			lp.ClicksTextBestResult.GetComponent<LevelPlateTextPoser>().ControlText(scale, alpha);
		}
	}
}
