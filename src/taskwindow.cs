/*
 * Drives the end-of-level results panel. showResult slides the panel down, sets the title and
 * blanks the value fields, then starts ResultClick. ResultClick fills score, play time and time
 * left one per second, each with a sparkle and a sound. It then counts the win bonus up into the
 * total, writes the final score back to MainGameScript, and only then reveals the close button.
 * ResultClickOut slides the panel away and tells MainGameScript the window is out; showFirework
 * separately launches eight rising particle bursts.
 */
using System;
using System.Collections;
using UnityEngine;

public class taskwindow : MonoBehaviour
{
	public tk2dSprite theSprite;
	public tk2dTextMesh txtResult;
	public tk2dTextMesh txtScoreVal;
	public tk2dTextMesh txtTimeVal;
	public tk2dTextMesh txtTImeLeftVal;
	public tk2dTextMesh txtTotalVal;
	public tk2dTextMesh txtStar;
	public buttons btnClose;
	public ParticleEmitter sparkles_fxBase;
	public EmptyClass endCollection;
	public levelsetting lvlsetting;
	public fs fs;
	public ParticleSystem result_fxBase;
	
	public IEnumerator showFirework()
	{
		// Eight launches 0.25 s apart; odd i puts a burst up to 40 units right of x 0 and even i
		// up to 40 units left, so the bursts alternate sides while each rises 50 to 70 units over
		// 2 s.
		for (int i = 1; i <= 8; i ++)
		{
			Vector3 baseloc = new Vector3(0,-40,-5);
			float x = UnityEngine.Random.Range(0.0f, 40.0f);
			float y = UnityEngine.Random.Range (50.0f, 70.0f);
			if (i % 2 == 0)
			{
				x *= -1.0f;
			}
			baseloc += new Vector3(x,0,0);
			ParticleSystem prt = (ParticleSystem) Instantiate(result_fxBase,baseloc,new Quaternion(270,0,0,0));

			Vector3 toLoc = prt.transform.position + new Vector3(0,y,0);
			
			Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
			parms.Prop("position", toLoc);
			parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
			Holoville.HOTween.HOTween.To(prt.transform, 2.0f, parms);
			
			// Each burst gets its own stop coroutine, so the launch loop never waits for one to
			// end.
			StartCoroutine(stopFirework(prt));
			
			yield return new WaitForSeconds(0.25f);
		}
	}

	/// <summary>
	/// Stop ends emission at 5 s but lets particles already alive play out; the object is destroyed
	/// 2 s later.
	/// </summary>
	private IEnumerator stopFirework(ParticleSystem param)
	{
		yield return new WaitForSeconds(5.0f);
		param.Stop();

		yield return new WaitForSeconds(2.0f);
		Destroy(param.gameObject);
	}

	public IEnumerator showResult()
	{
		// The four value fields are blanked on both outcomes so ResultClick can fill them one at a
		// time.
		yield return new WaitForSeconds(1);
		
		MainGameScript mgs = MainGameScript.Instance;
		
		if (mgs.getIsWin()){
			txtResult.text = "Level " + mgs.getCurrLevel().ToString () + " Complete";
			txtScoreVal.text = string.Empty;
			txtTimeVal.text = string.Empty;
			txtTImeLeftVal.text = string.Empty;
			txtTotalVal.text = string.Empty;
		}
		else
		{
			txtResult.text = "Level " + mgs.getCurrLevel().ToString () + " Failed";
			txtScoreVal.text = string.Empty;
			txtTimeVal.text = string.Empty;
			txtTImeLeftVal.text = string.Empty;
			txtTotalVal.text = string.Empty;
		}
		
		// Layer 2 is Unity's Ignore Raycast layer, so the hidden close button cannot be hit until
		// ResultClick moves it back at the very end.
		btnClose.gameObject.layer = 2;
		btnClose.renderer.enabled = false;
		
		// The panel starts at y 70 and drops to y 3 over 1 s; the 1 s wait below lets the slide
		// finish before values start appearing.
		this.transform.position = new Vector3(0,70,-6);
		Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(0,3,-6));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
		Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);

		yield return new WaitForSeconds(1.0f);
		StartCoroutine(ResultClick());
	}
	
	private IEnumerator ResultClick()
	{	
		MainGameScript mgs = MainGameScript.Instance;
		int score = mgs.getScoreTotal();
		// Time left is rounded to whole seconds, and elapsed time is the level limit minus it,
		// e.g. 120 - 45 = 75 s; in relaxed mode (getZen() == 1) elapsed comes from getTimePlay
		// instead.
		float timeleft = Mathf.Round(mgs.getTimeLeft());
		float timelevel = lvlsetting.getTime();
		float timeplay = timelevel - timeleft;
		
		if (this.fs.getZen() == 1)
		{
			timeplay = mgs.getTimePlay();
		}
		
		ParticleEmitter sparkles = (ParticleEmitter) Instantiate(sparkles_fxBase,txtScoreVal.transform.position + new Vector3(1.0f,0,-1.0f),this.transform.rotation);
		sparkles.Emit();
		soundmanager.Instance.firework.Play();
		txtScoreVal.text = score.ToString();
		yield return new WaitForSeconds(1.0f);
		
		sparkles = (ParticleEmitter) Instantiate(sparkles_fxBase,txtTimeVal.transform.position + new Vector3(1.0f,0,-1.0f),this.transform.rotation);
		sparkles.Emit();
		soundmanager.Instance.firework.Play();		
		
		// strright keeps the last two characters of the zero-prefixed number, so 75 s gives
		// "0"+"1" and "0"+"15", shown as "01:15".
		txtTimeVal.text = strright("0" + Mathf.FloorToInt(timeplay / 60.0f).ToString (), 2) + ":" + strright("0" + Mathf.FloorToInt(timeplay % 60.0f).ToString (), 2);
		
		yield return new WaitForSeconds(1.0f);
		
		sparkles = (ParticleEmitter) Instantiate(sparkles_fxBase,txtTImeLeftVal.transform.position + new Vector3(1.0f,0,-1.0f),this.transform.rotation);
		sparkles.Emit();
		soundmanager.Instance.firework.Play();
		
		if (mgs.getIsWin())
		{
			txtTImeLeftVal.text = strright("0" + Mathf.FloorToInt(timeleft / 60.0f).ToString (), 2) + ":" + strright("0" + Mathf.FloorToInt(timeleft % 60.0f).ToString (), 2);
		}
		else
		{
			txtTImeLeftVal.text = "0:0";
		}
		
		// Relaxed mode overrides whichever text the win check set.
		if (this.fs.getZen() == 1)
		{
			txtTImeLeftVal.text = "Relaxed";
		}
		
		yield return new WaitForSeconds(1.0f);
		
		// The bonus is ten points per remaining second. With score 500 and 23 s left the target is
		// 730; each 0.01 s step adds 10 and takes one second off the shown time, reaching 730
		// after 23 steps with 0 s shown. The clamp keeps the total from passing the target.
		float timescore = Mathf.Round(timeleft * 10);
		txtTotalVal.text = score.ToString();
		int bonuscnt = score;
		
		if (mgs.getIsWin() && this.fs.getZen() == 0)
		{
			float timelefttemp = Mathf.Round(timeleft);
			
			while (bonuscnt < (score + (int)timescore)){
				bonuscnt += 10;
				timelefttemp -= 1;
				
				if (bonuscnt > (score + (int)timescore))
				{
					bonuscnt = score + (int)timescore;
				}
				
				txtTotalVal.text = bonuscnt.ToString();
				
				if (timelefttemp < 0.0f)
				{
					timelefttemp = 0.0f;
				}


				// This display is not zero-padded, so 5 s left shows as "0:5".
				txtTImeLeftVal.text = Mathf.FloorToInt(timelefttemp / 60.0f).ToString() + ":" + (timelefttemp % 60.0f).ToString();
				yield return new WaitForSeconds(0.01f);
			}
		}
		
		// On a loss or in relaxed mode the loop is skipped, bonuscnt still equals the raw score,
		// and the stored total is unchanged.
		mgs.setScoreTotal(bonuscnt);
		
		if (mgs.getIsWin())
		{
			txtStar.text = lvlsetting.getItemWin().ToString();
		}
		else
		{
			txtStar.text = "0";
		}
		
		sparkles = (ParticleEmitter) Instantiate(sparkles_fxBase,btnClose.transform.position + new Vector3(0,0.0f,-1.0f),this.transform.rotation);
		sparkles.Emit();
		soundmanager.Instance.firework.Play();
		
		btnClose.renderer.enabled = true;
		btnClose.gameObject.layer = 1;
		
		yield return new WaitForSeconds(0.5f);
	}
	
	public IEnumerator ResultClickOut()
	{
		soundmanager.Instance.stopAll();
		
		Holoville.HOTween.TweenParms	parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(0,70,-6));
		parms.Ease(Holoville.HOTween.EaseType.EaseInBack);
		Holoville.HOTween.HOTween.To(this.transform, 1.0f,parms);
		
		yield return new WaitForSeconds(1.2f);

		MainGameScript mgs = MainGameScript.Instance;
		mgs.setIsTaskOut();
	}
	
	/// <summary>
	/// Maps 1 to 12 onto sprite ids of the given sprite; any other value leaves the sprite as it
	/// was.
	/// </summary>
	private void setMenuImage(int param, tk2dSprite img)
	{
		switch (param)
		{
		case 1: img.SetSprite(21 ); break;
		case 2: img.SetSprite(23 ); break;
		case 3: img.SetSprite(22 ); break;
		case 4: img.SetSprite(30 ); break;
		case 5: img.SetSprite(31 ); break;
		case 6: img.SetSprite(29 ); break;
		case 7: img.SetSprite(27 ); break;
		case 8: img.SetSprite(24 ); break;
		case 9: img.SetSprite(26 ); break;
		case 10: img.SetSprite(32 ); break;
		case 11: img.SetSprite(28 ); break;
		case 12: img.SetSprite(25 ); break;
		}
	}	

	/// <summary>
	/// Returns the last chars characters; Substring throws if param is shorter than chars.
	/// </summary>
	private string strright(string param, int chars)
	{
		return param.Substring(param.Length - chars);
	}
}
