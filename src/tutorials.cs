/*
 * Shows one-time tutorial tips in a sliding panel. Callers start showTutEnum with a step from 1 to
 * 15. A step shows only if fs reports it unseen, and some steps also require the hint option on.
 * It then sets the text, slides the panel in, places or hides the animated pointer, and records
 * the step as seen through fs. The islock flag, held through a step's waits, makes other requests
 * quit instead of overlapping. tutClose hides the panel and chains step 1 to step 2 and step 2 to
 * step 5.
 */
using System.Collections;
using UnityEngine;
public class tutorials : MonoBehaviour
{
	public tk2dTextMesh descr;
	public fs fs;
	public tk2dSpriteAnimator hint;
	public tk2dUIToggleControl chkHint;
	public tk2dSprite cover;
	/// <summary>
	/// Last step shown in this session, 0 until one shows; tutClose reads it to decide which step
	/// follows.
	/// </summary>
	private int seq;
	/// <summary>
	/// True while a step sits in its waits. Steps 4 to 15 quit when it is set, step 3 does so only
	/// with hints on, and steps 1 and 2 ignore it.
	/// </summary>
	private bool islock;
	private static tutorials instance;

	#region Singleton
	/// <summary>
	/// Awake stores the instance; if none has woken yet, the getter logs an error and still returns
	/// null.
	/// </summary>
	public static tutorials Instance
	{
		get
		{
			if(instance == null)
			{
				Debug.LogError("tutorials instance does not exist");
			}
			
			return instance;
		}
	}
	#endregion
	
	void Awake()
	{
		instance = this;

	}
	
	public IEnumerator showTutEnum(int no)
	{
		// The hint toggle is cleared on every request, even one that ends up showing nothing.
		chkHint.IsOn = false;
		
		switch (no)
		{
		case 1: {
				// Step 1 neither waits nor locks, so it is recorded as seen at once.
				if (this.fs.getTutSeq(1) == 0 && this.fs.getHint() == 1)
				{
					// Scale 0 collapses the cover; steps that want it visible set scale 1.
					this.cover.transform.localScale = new Vector3(0,0,1);
					descr.text = "Match 3 or more items on the board.";
					Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = false;
					this.fs.setTutSeq(1, 1);
					this.fs.saveTutSeq();
					seq = 1;
				}
				break;
			}
		case 2: {
				
				// Step 2 only follows a recorded step 1. It jumps the panel into place instead of
				// tweening it.
				if (this.fs.getTutSeq(1) == 0)
				{
					yield break;
				}

				if (this.fs.getTutSeq(2) == 0 && this.fs.getHint() == 1)
				{
					islock = true;
					this.cover.transform.localScale = new Vector3(0,0,1);
					descr.text = "Clear all the blue tiles by creating matches on top of the tiles.";
					this.transform.position = new Vector3(-27.0f,-14.0f,-4.0f);
					hint.renderer.enabled = false;
					// The step is recorded only after this wait, so if the coroutine stops before
					// then, the step stays unseen and can show again later.
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(2, 1);
					this.fs.saveTutSeq();
					seq = 2;
					islock = false;
				}
				break;
			}
		case 3: {
				// With hints on, step 3 needs steps 1 and 2 recorded and no lock. With hints off
				// it skips these checks. Like steps 4, 7 and 11 to 15, it then shows without
				// checking the hint option at all.
				if (this.fs.getHint() == 1)
				{
					if (this.fs.getTutSeq(1) == 0 || this.fs.getTutSeq(2) == 0 || islock)
					{
						yield break;
					}
				}

				if (this.fs.getTutSeq(3) == 0)
				{
					islock = true;
					this.cover.transform.localScale = new Vector3(1,1,1);
					descr.text = "Create 4 or 5 matches to charge the amulet.";
					Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					// This pointer position is shared by steps 3 and 7.
					hint.transform.position = new Vector3(-47.0f,19.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(3, 1);
					this.fs.saveTutSeq();
					seq = 3;
					islock = false;
				}
				break;
			}
		case 4: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(4) == 0 )
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					// The lock is taken before the 6 s delay, so requests for other steps during
					// the delay quit; the text, slide-in and pointer come only after it.
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "You will receive one power up for each new level.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					// Steps 4, 6 and 8 to 13 place the pointer along y -29, with x set per step
					// between -51 and -36.
					hint.transform.position = new Vector3(-51.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(4,1);
					this.fs.saveTutSeq();
					seq = 4;
					islock = false;
				}
				break;
			}
		case 5: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(5) == 0 && this.fs.getHint() == 1)
				{
					islock = true;
					this.cover.transform.localScale = new Vector3(0,0,1);
					descr.text = "Clear coloured tiles and guide stars to the bottom of the board to complete the level.";
					this.transform.position = new Vector3(-27.0f,-14.0f,-4.0f);
					// Steps 1, 2, 5, 14 and 15 hide the pointer.
					hint.renderer.enabled = false;
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(5, 1);
					this.fs.saveTutSeq();
					seq = 5;
					islock = false;
				}
				break;
			}
		case 6: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(6) == 0 && this.fs.getHint() == 1 )
				{
					this.cover.transform.localScale = new Vector3(0,0,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Use this powerup to clear 3x3 areas around an item on the board.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-51.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(6,1);
					this.fs.saveTutSeq();
					seq = 6;
					islock = false;
				}
				break;
			}
		case 7: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(7) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					descr.text = "The amulet is full. Click on it to release its powers!";
					Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-47.0f,19.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(7,1);
					this.fs.saveTutSeq();
					seq = 7;
					islock = false;
				}
				break;
			}
		case 8: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(8) == 0 && this.fs.getHint() == 1)
				{
					this.cover.transform.localScale = new Vector3(0,0,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Use this power up to clear a row of items on the board.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-46.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(8,1);
					this.fs.saveTutSeq();
					seq = 8;
					islock = false;
				}
				break;
			}
		case 9: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(9) == 0 && this.fs.getHint() == 1)
				{
					this.cover.transform.localScale = new Vector3(0,0,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Use this power up to clear items horizontally and vertically.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-41.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(9,1);
					this.fs.saveTutSeq();
					seq = 9;
					islock = false;
				}
				break;
			}
		case 10: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(10) == 0 && this.fs.getHint() == 1 )
				{
					this.cover.transform.localScale = new Vector3(0,0,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Use this power up to clear all similar items on the board.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-36.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(10,1);
					this.fs.saveTutSeq();
					seq = 10;
					islock = false;
				}
				break;
			}
		case 11: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(11) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "You will receive one power up for each new level.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-46.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(11,1);
					this.fs.saveTutSeq();
					seq = 11;
					islock = false;
				}
				break;
			}
		case 12: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(12) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "You will receive one power up for each new level.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-41.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(12,1);
					this.fs.saveTutSeq();
					seq = 12;
					islock = false;
				}

				break;
			}
		case 13: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(13) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "You will receive one power up for each new level.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = true;
					hint.Play();
					hint.transform.position = new Vector3(-36.0f,-29.0f,-3.0f);
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(13,1);
					this.fs.saveTutSeq();
					seq = 13;
					islock = false;
				}
				break;
			}
		case 14: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(14) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Tangled items are unmovable, but you can match them with other items.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					// Steps 14 and 15 show the cover but hide the pointer.
					hint.renderer.enabled = false;
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(14,1);
					this.fs.saveTutSeq();
					seq = 14;
					islock = false;
				}
				break;
			}
		case 15: {
				if (islock)
				{
					yield break;
				}

				if (this.fs.getTutSeq(15) == 0)
				{
					this.cover.transform.localScale = new Vector3(1,1,1);
					islock = true;
					yield return new WaitForSeconds(6.0f);
					descr.text = "Rocks are unmovable; guide them to the bottom of the board to clear them.";
					Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
					parms.Prop("position", new Vector3(-27.0f,-14.0f,-4.0f));
					parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
					Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
					hint.renderer.enabled = false;
					yield return new WaitForSeconds(1.5f);
					this.fs.setTutSeq(15,1);
					this.fs.saveTutSeq();
					seq = 15;
					islock = false;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Moves the panel to x -90, keeping the shown y and z, and stops and hides the pointer. If the
	/// last shown step was 1, closing starts step 2. Step 2 sets seq only after its 1.5 s wait, so
	/// seq is still 1 at the second check. Step 5 is therefore started only when the step 2 tip is
	/// closed later.
	/// </summary>
	public void tutClose()
	{
		this.transform.position = new Vector3(-90.0f, -14.0f, -4.0f);
		hint.Stop();
		hint.renderer.enabled = false;
		
		if (seq == 1)
		{
			StartCoroutine(showTutEnum(2));
		}
		
		if (seq == 2)
		{
			StartCoroutine(showTutEnum(5));
		}
	}
	
	/// <summary>
	/// Returns the number of the last tip shown, or 0 if none showed this session.
	/// </summary>
	public int getSeq()
	{
		return seq;
	}

	/// <summary>
	/// Turns hints off through fs and calls setOptions, then closes the panel. Afterwards steps
	/// gated on the hint option no longer show, but steps 3, 4, 7 and 11 to 15 still can.
	/// </summary>
	public void ToggleHint()
	{
		this.fs.setHint(0);
		this.fs.setOptions();
		tutClose();
	}
	
}
