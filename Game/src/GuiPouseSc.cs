/*
 * Fills the pause screen's text meshes once, in Start, with the score multiplier, distance, coins
 * and score read from the "ObjectiveHolder" and "MainZombie" objects. It then finds the first
 * objective whose saved key is still 0 and shows that objective's name, description and icon in
 * the next-objective slot. Both named objects must exist when Start runs.
 */
using UnityEngine;

[System.Serializable]
public class GuiPouseSc : MonoBehaviour {

	public Transform ScoreHold;
	public Transform DistHold;
	public Transform CoinsHold;
	public Transform MultiHold;
	
	public Transform ObjSlotNext;
	
	
	private ObjectiveHolderSc  ObjHolder;
	private CharacterControlerSc  Character;
	
	public virtual void Start (){
		ObjHolder = (ObjectiveHolderSc) GameObject.Find("ObjectiveHolder").GetComponent (typeof(ObjectiveHolderSc));
		Character = (CharacterControlerSc) GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
		
		((TextMesh) MultiHold.GetComponent(typeof(TextMesh))).text = ("x") + (ObjHolder.ScoreMult.ToString());
		
		((TextMesh) DistHold.GetComponent(typeof(TextMesh))).text = (Mathf.FloorToInt(ObjHolder.LocalRun).ToString()) + ("m");
		((TextMesh) CoinsHold.GetComponent(typeof(TextMesh))).text = Character.Coins.ToString();
		
		((TextMesh) ScoreHold.GetComponent(typeof(TextMesh))).text = (Mathf.FloorToInt(ObjHolder.LocalScore).ToString());
		
		// Current ends as the first objective not yet completed, and i counts the completed ones
		// before it, which makes i its index.
		Transform Current = null;
		
		var i = 0;
		
		
		
		foreach (Transform ObjTransf in ((ObjectiveHolderSc) ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).ObjectiveArray) {
           // For saved keys [1,1,0,0], i is incremented twice and Current becomes the third entry,
           // with i equal to 2; later entries are skipped once Current is set.
           if (!Current) {
				if  (PlayerPrefs.GetInt(((ObjectiveSc) ObjTransf.GetComponent(typeof(ObjectiveSc))).ObjectiveKey)
			== 0) Current = ObjTransf;
					else i++;

			}
		}
		
		// If every key is nonzero, Current stays null and the slot keeps its existing content.
		if (Current && Current == ((ObjectiveHolderSc) ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).ObjectiveArray[i]) {
			
			((TextMesh) ObjSlotNext.Find("Name").GetComponent(typeof(TextMesh))).text =  ((ObjectiveSc) ((ObjectiveHolderSc) ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).ObjectiveArray[i].GetComponent(typeof(ObjectiveSc))).ObjectiveName;
			((TextMesh) ObjSlotNext.Find("Discr").GetComponent(typeof(TextMesh))).text =  ((ObjectiveSc) ((ObjectiveHolderSc) ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).ObjectiveArray[i].GetComponent(typeof(ObjectiveSc))).ObjectiveDisc;
			ObjSlotNext.Find("Icon").renderer.material.SetTexture("_MainTex",  ((ObjectiveSc) ((ObjectiveHolderSc) ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).ObjectiveArray[i].GetComponent(typeof(ObjectiveSc))).ObjectiveIcon);
		}	
	}
}
