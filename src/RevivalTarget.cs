/*
 * Scores where the player lands on a ring target by comparing squared distance in the XY plane
 * against three radii. Before Show30Percent, HitBullseye can report a bullseye and
 * Hit30PercentBullseye cannot; afterwards the reverse holds, and the bonus target replaces the
 * revive target. AddBonus then grants a share of the current score by ring and spawns the matching
 * pop-out.
 */
using UnityEngine;

public class RevivalTarget : MonoBehaviour {

	public GameObject textPopOutPrefab;
	public GameObject reviveSequencer;
	public GameObject bonusSequencer;
	public GameObject reviveTarget;
	public GameObject bonusTarget;
	
	public GameObject bonus10Prefab;
	public GameObject bonus20Prefab;
	public GameObject bonus30Prefab;
	
	/// <summary>
	/// Set only by Show30Percent and never cleared here; it decides which bullseye test can return
	/// true.
	/// </summary>
	private bool _enable30percent;
	
	public float bullseyeRadius = .25f;
	public float midRadius = 1f;
	public float maxRadius = 1.5f;
	
	public float bullseyeBonus = .30f;
	public float midRangeBonus = .20f;
	public float outerRangeBonus = .10f;
	
	// Use this for initialization
	void Start () {
	
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Vector3 pos = gameObject.transform.position;
		
		Gizmos.DrawWireSphere(pos, bullseyeRadius);
		
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(pos, midRadius);
		
		Gizmos.color = Color.black;
		Gizmos.DrawWireSphere(pos, maxRadius);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool HitBullseye(GameObject player) {
		if(_enable30percent) return false;
		
		Vector2 pPos = player.transform.position;
		Vector2 dist = pPos - (Vector2)gameObject.transform.position;
		
		if(dist.sqrMagnitude <= bullseyeRadius*bullseyeRadius) {
			return true;
		}
		return false;
	}
	
	public bool Hit30PercentBullseye(GameObject player) {
		if(_enable30percent) {
			Vector2 pPos = player.transform.position;
			Vector2 dist = pPos - (Vector2)gameObject.transform.position;
		
			if(dist.sqrMagnitude <= bullseyeRadius*bullseyeRadius) {
				return true;
			}
		}
		return false;
	}
	
	public void ShowReviveSequence() {
		reviveSequencer.SetActive(true);
	}
	
	public void ShowBonusSequence() {
		bonusSequencer.SetActive(true);
	}
	
	public void Show30Percent() {
		reviveTarget.SetActive(false);
		bonusTarget.SetActive(true);
		_enable30percent = true;
	}
	
	public bool AddBonus(GameObject player) {
		Vector2 pPos = player.transform.position;
		Vector2 dist = pPos - (Vector2)gameObject.transform.position;
		float distSqr = dist.sqrMagnitude;
		
		// do bullseye
		if(distSqr <= bullseyeRadius*bullseyeRadius && _enable30percent) {
			ScoreData scoreData = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
			float bonusVal = scoreData.score * bullseyeBonus;
			scoreData.AddBonusToScore((int)bonusVal);	
			
			CreatePopOutBonus(pPos, bonus30Prefab);
			
			return true;
		}
		else if(distSqr <= midRadius*midRadius) {
			ScoreData scoreData = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
			float bonusVal = scoreData.score * midRangeBonus;
			// Example: a score of 1005 gives 201 here; the outer ring's .10 gives 100.5, which the
			// int cast truncates to 100.
			scoreData.AddBonusToScore((int)bonusVal);
			
			CreatePopOutBonus(pPos, bonus20Prefab);
			return true;
		}
		else if(distSqr <= maxRadius*maxRadius) {
			ScoreData scoreData = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
			float bonusVal = scoreData.score * outerRangeBonus;
			scoreData.AddBonusToScore((int)bonusVal);
			
			CreatePopOutBonus(pPos, bonus10Prefab);
			return true;
		}
		
		// Beyond maxRadius nothing is added and the caller gets false.
		return false;
	}
	
	void CreatePopOutBonus(Vector3 position, GameObject prefab) {
		// Moves the pop-out one unit along negative z so it sits off the target's plane.
		position.z-=1;
		
		Instantiate(prefab, position, Quaternion.identity);
	}
	
	void CreatePopOut(Vector3 position, string message) {
		position.z-=1;
		
		GameObject popOutObject = Instantiate(textPopOutPrefab, position, Quaternion.identity) as GameObject;
		tk2dTextMesh textMesh = popOutObject.GetComponent<tk2dTextMesh>();
		textMesh.text = message;
		textMesh.Commit();
	}
}
