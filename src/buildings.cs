/*
 * Decides which of 48 building objects appear on the map or in a level, and on the map keeps the
 * unbought ones swinging. Start gathers the buildings into an ordered list, hides them all and
 * loads the saved bought flags through fs. It then turns on the group of six that belongs to the
 * current ten-level band, hiding again any already bought. In a level the buildings go on a layer
 * that mouse events skip; on the map showBuilding animates them. The building components read
 * isLevel, fs and the popup fields from here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class buildings : MonoBehaviour {
	public building build01;
	public building build02;
	public building build03;
	public building build04;
	public building build05;
	public building build06;
	public building build07;
	public building build08;
	public building build09;
	public building build10;
	public building build11;
	public building build12;
	public building build13;
	public building build14;
	public building build15;
	public building build16;
	public building build17;
	public building build18;
	public building build19;
	public building build20;
	public building build21;
	public building build22;
	public building build23;
	public building build24;
	public building build25;
	public building build26;
	public building build27;
	public building build28;
	public building build29;
	public building build30;
	public building build31;
	public building build32;
	public building build33;
	public building build34;
	public building build35;
	public building build36;
	public building build37;
	public building build38;
	public building build39;
	public building build40;
	public building build41;
	public building build42;
	public building build43;
	public building build44;
	public building build45;
	public building build46;
	public building build47;
	public building build48;
	public fs fs;
	/// <summary>
	/// True when this set decorates a level rather than the map. It changes the level offset, the
	/// layer and whether the animation starts.
	/// </summary>
	public bool isLevel;
	public tk2dSprite buildpopup;
	public tk2dTextMesh txtneed;
	public tk2dSprite powerup;
	public tk2dTextMesh txtnocoin;

	/// <summary>
	/// Index i holds build(i+1), which is also the save slot that fs.getbuilding(i) reads for it.
	/// </summary>
	private List<building> buildinglist = new List<building>();
	/// <summary>
	/// Unbought buildings of the current group, filled by Start and animated by showBuilding.
	/// </summary>
	private List<building> buildshown = new List<building>();
	
	IEnumerator Start() {
		buildinglist.Add(build01);
		buildinglist.Add(build02);
		buildinglist.Add(build03);
		buildinglist.Add(build04);
		buildinglist.Add(build05);
		buildinglist.Add(build06);
		buildinglist.Add(build07);
		buildinglist.Add(build08);
		buildinglist.Add(build09);
		buildinglist.Add(build10);
		buildinglist.Add(build11);
		buildinglist.Add(build12);
		buildinglist.Add(build13);
		buildinglist.Add(build14);
		buildinglist.Add(build15);
		buildinglist.Add(build16);
		buildinglist.Add(build17);
		buildinglist.Add(build18);
		buildinglist.Add(build19);
		buildinglist.Add(build20);
		buildinglist.Add(build21);
		buildinglist.Add(build22);
		buildinglist.Add(build23);
		buildinglist.Add(build24);
		buildinglist.Add(build25);
		buildinglist.Add(build26);
		buildinglist.Add(build27);
		buildinglist.Add(build28);
		buildinglist.Add(build29);
		buildinglist.Add(build30);
		buildinglist.Add(build31);
		buildinglist.Add(build32);
		buildinglist.Add(build33);
		buildinglist.Add(build34);
		buildinglist.Add(build35);
		buildinglist.Add(build36);
		buildinglist.Add(build37);
		buildinglist.Add(build38);
		buildinglist.Add(build39);
		buildinglist.Add(build40);
		buildinglist.Add(build41);
		buildinglist.Add(build42);
		buildinglist.Add(build43);
		buildinglist.Add(build44);
		buildinglist.Add(build45);
		buildinglist.Add(build46);
		buildinglist.Add(build47);
		buildinglist.Add(build48);
		
		// On the map the popup and the no-coin text stay hidden until a building is hovered.
		if (!isLevel){
			txtnocoin.renderer.enabled=false;
			buildpopup.renderer.enabled=false;
		}
		
		foreach (building b in buildinglist){
			if (isLevel){
				// Layer 2 is Unity's Ignore Raycast layer, so the buildings' mouse handlers do not
				// fire inside a level.
				b.gameObject.layer=2;
			}
			b.gameObject.SetActive(false);
		}
		
		// Loads the bought flags and power-up counts. fs must already have a player set so the
		// build file path is known, and this must run before the getbuilding calls below.
		fs.getBuild();
		yield return null;
		transform.position = new Vector3(0,0,2.9f);
		
		int currLevel;	
		
		// A level uses the next level number and the map uses the stored level. With a stored
		// level of 10, a level shows slots 6 to 11 (currLevel 11) while the map shows slots 0 to 5
		// (currLevel 10).
		if (isLevel){
			currLevel = fs.getLevel();	
		}
		else {
			currLevel = (fs.getLevel()-1);
		}
		

		// Each band of ten picks six slots: 1 to 10 gives slots 0 to 5, 11 to 20 gives 6 to 11,
		// and so on up to 71 to 80, which gives 42 to 47. A stored level of 0 on the map falls in
		// the first band, and a value above 80 shows no buildings.
		if (currLevel<=10){
			build01.gameObject.SetActive(true);
			build02.gameObject.SetActive(true);
			build03.gameObject.SetActive(true);
			build04.gameObject.SetActive(true);
			build05.gameObject.SetActive(true);
			build06.gameObject.SetActive(true);
			
			// As in every band below, slots marked "1" are already bought and are hidden again;
			// the rest are kept for the animation.
			for (int i=0;i<6;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=20){
			build07.gameObject.SetActive(true);
			build08.gameObject.SetActive(true);
			build09.gameObject.SetActive(true);
			build10.gameObject.SetActive(true);
			build11.gameObject.SetActive(true);
			build12.gameObject.SetActive(true);
			
			for (int i=6;i<12;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=30){
			build13.gameObject.SetActive(true);
			build14.gameObject.SetActive(true);
			build15.gameObject.SetActive(true);
			build16.gameObject.SetActive(true);
			build17.gameObject.SetActive(true);
			build18.gameObject.SetActive(true);
			
			for (int i=12;i<18;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=40){
			build19.gameObject.SetActive(true);
			build20.gameObject.SetActive(true);
			build21.gameObject.SetActive(true);
			build22.gameObject.SetActive(true);
			build23.gameObject.SetActive(true);
			build24.gameObject.SetActive(true);
			
			for (int i=18;i<24;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=50){
			build25.gameObject.SetActive(true);
			build26.gameObject.SetActive(true);
			build27.gameObject.SetActive(true);
			build28.gameObject.SetActive(true);
			build29.gameObject.SetActive(true);
			build30.gameObject.SetActive(true);
			
			for (int i=24;i<30;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}		
		else if (currLevel<=60){
			build31.gameObject.SetActive(true);
			build32.gameObject.SetActive(true);
			build33.gameObject.SetActive(true);
			build34.gameObject.SetActive(true);
			build35.gameObject.SetActive(true);
			build36.gameObject.SetActive(true);
			
			for (int i=30;i<36;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=70){
			build37.gameObject.SetActive(true);
			build38.gameObject.SetActive(true);
			build39.gameObject.SetActive(true);
			build40.gameObject.SetActive(true);
			build41.gameObject.SetActive(true);
			build42.gameObject.SetActive(true);
			
			for (int i=36;i<42;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		else if (currLevel<=80){
			build43.gameObject.SetActive(true);
			build44.gameObject.SetActive(true);
			build45.gameObject.SetActive(true);
			build46.gameObject.SetActive(true);
			build47.gameObject.SetActive(true);
			build48.gameObject.SetActive(true);
			
			for (int i=42;i<48;i++){
				string arrbuild = fs.getbuilding(i);
				if (arrbuild == "1"){
					buildinglist[i].gameObject.SetActive(false);
				}
				else{
					buildshown.Add(buildinglist[i]);
				}
			}
		}
		
		if (!isLevel){
			StartCoroutine(showBuilding());
		}
	}
	
	IEnumerator showBuilding(){

		// At stored level 0 the shown buildings are active but fully transparent, and the
		// coroutine ends without animating.
		if (fs.getLevel()==1){
			foreach (building b in buildshown){
				b.gameObject.SetActive(true);
				b.theSprite.color = new Color(1,1,1,0f);
			}
			yield break;
		}
		else {
			foreach (building b in buildshown){
				b.gameObject.SetActive(true);
				b.theSprite.color = new Color(1,1,1,0.8f);
			}
		}
		
		// Each cycle lasts six seconds: every shown sprite rotates to 15 degrees on z over three
		// seconds, then to -5 degrees over the next three. The loop ends only when Unity stops the
		// coroutine, for example when this object is deactivated or destroyed.
		while (true){
		foreach (building b in buildshown){
			TweenParms parms = new TweenParms();
			parms.Prop("color", new Color(1,1,1,0.3f));
			parms.Ease(EaseType.Linear);
		 	
			
			
			parms = new TweenParms();
			parms.Prop("rotation", 
				new Holoville.HOTween.Plugins.PlugQuaternion(new Vector3(0,0,15), EaseType.EaseOutQuad).Beyond360(false));
		 	
			HOTween.To(b.theSprite.transform, 3, parms);
		}
		
		yield return new WaitForSeconds(3f);
		
		foreach (building b in buildshown){
			TweenParms parms = new TweenParms();
			parms.Prop("color", new Color(1,1,1,0.7f));
			parms.Ease(EaseType.Linear);
		 	
			
			
			parms = new TweenParms();
			parms.Prop("rotation", 
				new Holoville.HOTween.Plugins.PlugQuaternion(new Vector3(0,0,-5), EaseType.EaseOutQuad).Beyond360(false));
		 	
			HOTween.To(b.theSprite.transform, 3, parms);
		}
		
		yield return new WaitForSeconds(3f);
		
		}
		
	}
}
