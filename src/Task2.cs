/*
 * Runs one timed kill task. Update counts taskTime down from 240 seconds, shows it as mm:ss with
 * killWolvesAmount/targetAmount in child texts, and destroys the task at zero. Reaching the target
 * shows the finish panel, awards addExp once through Items.LevelUp, and destroys the task two
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class Task2 : MonoBehaviour {
	public int killWolvesAmount;
	public int targetAmount = 3,addExp = 80;
	public float taskTime = 240f;
	Image taskfinish;
	Text exp;
	bool canDo = true;
	Items it;
	// Use this for initialization
	void Start () {
		it = GameObject.Find ("GameManager").GetComponent<Items> ();
		foreach (Transform ts in this.GetComponentsInChildren<Transform> ()) {
			if(ts.transform.name == "TaskFinished"){
				taskfinish = ts.GetComponent<Image> ();
			}
			if (ts.transform.name == "finsishText2") {
				exp = ts.GetComponent<Text> ();
			}
		}
		taskfinish.transform.localScale = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {
		taskTime -= Time.deltaTime;
		if (taskTime <= 0) {
			taskTime = 0;
			Destroy (this.gameObject);
		}
		// For example, 59.9 seconds truncates to 59 and shows as 00:59.
		this.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text> ().text = string.Format ("{0:D2}:{1:D2}", (int)taskTime / 60, (int)taskTime % 60);
		this.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = killWolvesAmount + "/" + targetAmount;
		// The count must equal targetAmount exactly; canDo stops the frames during the two-second
		// wait from awarding addExp again.
		if (killWolvesAmount == targetAmount &&canDo) {
			print ("task2 finished");
			taskfinish.transform.localScale = Vector3.one;
			exp.text = addExp + "XP";
			canDo = false;
			it.LevelUp (addExp);
			Destroy (this.gameObject,2);
		}
	}
}
