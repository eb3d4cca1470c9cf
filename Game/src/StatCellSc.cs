/*
 * Shows one shop cell. DrawingLevel picks textures, the level bar offset and the count text from
 * the integer stored under MyKey, according to cellType. LateUpdate resizes and recesses the cell
 * every frame by comparing its squared distance from the world origin with that of the MainMenu
 * holder. Start caches the holder and draws once; PlayIni also calls DrawingLevel to refresh a
 * cell.
 */
using UnityEngine;

[System.Serializable]
public class StatCellSc : MonoBehaviour {
	public CellType cellType;
	Transform GlobalMenuHolder;
	public float ScaleFactor;
	float cellScale;
	float focus;
	float Mf3;
	float LocalPosSlot;
	public Texture TexBought;
	public Texture TexNotBought;
	public Transform UsaBilityCount;
	
	
	
	public Transform My_LevelCell;
	public Transform My_LevelBar;
	
	public string Name;
	public string Description;
	public string Description2;
	public string Description3;
	public string Description4;
	public string Description5;

	public int Level;
	
	public string MyId;
	public string MyKey;
	public string Price;
	
	
	
	public virtual void Start() {// Кэширование скриптов:
		
		GlobalMenuHolder = GameObject.Find("MainMenu").transform;

		Level = PlayerPrefs.GetInt(MyKey);		
		
		DrawingLevel();
		
		LocalPosSlot = transform.localPosition.x;
	}
	
	public virtual void LateUpdate() {
		
		// The offset 2.384474 shifts the zero point of the comparison; cellScale goes from 0.5 at
		// 0 down to 0.25 once |ScaleFactor| reaches 125, and a value of 62.5 gives 0.375.
		ScaleFactor = GlobalMenuHolder.position.sqrMagnitude - transform.position.sqrMagnitude + 2.384474f;
		cellScale = Mathf.SmoothStep(0.5f,0.25f,Mathf.Abs(ScaleFactor*0.008f));
		// focus falls from 0.25 to 0 as |ScaleFactor| reaches 250; it lowers the cell and pushes it
		// back by up to 2.5 units.
		focus = Mathf.SmoothStep(0.25f,0,Mathf.Abs(ScaleFactor*0.004f));
		
		
		// x is kept, y drops by focus and z moves back by ten times focus.
		transform.localPosition = new Vector3(transform.localPosition.x, -focus, transform.localPosition.z);
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -focus*10);
		transform.localScale = new Vector3(cellScale,cellScale,cellScale);
		
		// focus times 4 maps the 0 to 0.25 focus range onto a 0 to 1 mask strength.
		transform.renderer.material.SetFloat("_MaskPow",focus*4);
		
		if (cellType == CellType.UseAbility) UsaBilityCount.renderer.material.SetFloat("_MaskPow",focus*4);
		
		// Near full focus only Mf3 is updated, and the level cell and bar keep the mask they were
		// last given.
		if (focus*4 > 0.9f) Mf3 = Mathf.SmoothStep(0,1,Mathf.Abs(ScaleFactor*0.009f));
		else {
			My_LevelCell.renderer.material.SetFloat("_MaskPow",focus*4);
			My_LevelBar.renderer.material.SetFloat("_MaskPow",focus*4);
		}
		
		
		
		
	}
	
	/// <summary>
	/// Reads the stored level again on every call, so changes saved since Start show up.
	/// </summary>
	public virtual void DrawingLevel () {		
		// The bar texture slides left as the level grows: level 0 gives offset 1, then 0.76, 0.6,
		// 0.4 and 0.2, and level 5 or more gives 0.
		if (cellType == CellType.Ability) {
			Level = PlayerPrefs.GetInt(MyKey);
			
			if (Level==0) {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(1,0)); transform.renderer.material.SetTexture("_Main", TexNotBought);}
			else if (Level==1) {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(0.76f,0)); transform.renderer.material.SetTexture("_Main", TexBought);}
			else if (Level==2) {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(0.6f,0)); transform.renderer.material.SetTexture("_Main", TexBought);}
			else if (Level==3) {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(0.4f,0)); transform.renderer.material.SetTexture("_Main", TexBought);}
			else if (Level==4) {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(0.2f,0)); transform.renderer.material.SetTexture("_Main", TexBought);}
			else {My_LevelBar.renderer.material.SetTextureOffset("_Main",new Vector2(0,0)); transform.renderer.material.SetTexture("_Main", TexBought);}
		}
		
		// Only levels 0 and 1 change the texture; any other stored value leaves the current one.
		if (cellType == CellType.Character) {
			Level = PlayerPrefs.GetInt(MyKey);
			if (Level==0) transform.renderer.material.SetTexture("_Main", TexNotBought);
			if (Level==1) transform.renderer.material.SetTexture("_Main", TexBought);
			transform.FindChild("LevelCell").renderer.enabled = false;
			
		}
		
		// A zero count shows a space; a negative stored value matches neither branch and changes
		// nothing.
		if (cellType == CellType.UseAbility) {
			Level = PlayerPrefs.GetInt(MyKey);
			transform.FindChild("LevelCell").renderer.enabled = false;
			
			if (Level==0) {
				transform.renderer.material.SetTexture("_Main", TexNotBought);
				UsaBilityCount.GetComponent<TextMesh>().text = " ";
			}
			else if (Level >= 1) {
				transform.renderer.material.SetTexture("_Main", TexBought);
				UsaBilityCount.GetComponent<TextMesh>().text = PlayerPrefs.GetInt(MyKey).ToString();
			}
		}
		
		
		// In-app items always show the bought texture and hide the level cell.
		if (cellType == CellType.InAppShopItem) {
		
			transform.FindChild("LevelCell").renderer.enabled = false;
			transform.renderer.material.SetTexture("_Main", TexBought);
		}
		
		
	}
}
