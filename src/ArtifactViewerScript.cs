/*
 * Draws symbol icons for the player's first three collected artifacts as GUI labels near world
 * anchor points. Update refreshes the three textures from each artifact's symbol string, using the
 * symbol textures held by a CodeBlockScript. OnGUI then picks each icon's anchor from that
 * artifact's color string and converts it to GUI coordinates. Start must have cached
 * PlayerAttributesScript first, and ArtifactsCollected must hold at least three entries, since
 * indices 0 to 2 are read every frame.
 */
using UnityEngine;

public class ArtifactViewerScript : MonoBehaviour {
	public GameObject MyPlayer;
	public GameObject myInteractButton;
	public GameObject codeBlockForSymbols;
	public Texture2D artifactDisplayA;
	public Texture2D artifactDisplayB;
	public Texture2D artifactDisplayC;

	public Transform artifactPointA;
	public Transform artifactPointB;
	public Transform artifactPointC;
	/// <summary>
	/// Cached once in Start; both the texture refresh and OnGUI read ArtifactsCollected through it.
	/// </summary>
	private PlayerAttributesScript MyPlayerAttributes;

	// Use this for initialization
	void Start () {
		MyPlayerAttributes = MyPlayer.GetComponent<PlayerAttributesScript>();
	}
	
	// Update is called once per frame
	void Update () {
		GetArtifactDisplayTextures();
	}

	void OnGUI()
	{

		// Subtracted after conversion, so each icon's top-left corner sits 64 pixels left of and
		// 32 pixels above its anchor.
		float offsetx = 64;
		float offsety = 32;
		// Each slot defaults to its own anchor, which stays when the color string matches none of
		// the three; otherwise the color picks the anchor, so a purple first artifact is drawn at
		// point B, and two artifacts of one color land on the same spot.
		Vector2 displayA = artifactPointA.position;
		Vector2 displayB = artifactPointB.position;
		Vector2 displayC = artifactPointC.position;

		string artifact1 = MyPlayerAttributes.ArtifactsCollected[0].GetColorString();
		if(artifact1 == "Orange")
		{
			displayA = artifactPointA.position;

		}
		else if(artifact1 == "Purple")
		{
			displayA = artifactPointB.position;
			
		}
		else if(artifact1 == "Aqua")
		{
			displayA = artifactPointC.position;
			
		}
		
		string artifact2 = MyPlayerAttributes.ArtifactsCollected[1].GetColorString();
		if(artifact2 == "Orange")
		{
			displayB = artifactPointA.position;
			
		}
		else if(artifact2 == "Purple")
		{
			displayB = artifactPointB.position;
			
		}
		else if(artifact2 == "Aqua")
		{
			displayB = artifactPointC.position;
			
		}
		
		string artifact3 = MyPlayerAttributes.ArtifactsCollected[2].GetColorString();
		if(artifact3 == "Orange")
		{
			displayC = artifactPointA.position;
			
		}
		else if(artifact3 == "Purple")
		{
			displayC= artifactPointB.position;
			
		}
		else if(artifact3 == "Aqua")
		{
			displayC = artifactPointC.position;
			
		}

		// WorldToScreenPoint measures y up from the bottom while GUI measures it down from the
		// top, hence the flip: on a 600-pixel-high screen a point at y 100 becomes 500, then 468
		// after the offset.
		displayA = Camera.main.WorldToScreenPoint(displayA);
		displayA.y = Screen.height - displayA.y;
		displayA.x -= offsetx;
		displayA.y -= offsety;
		
		displayB = Camera.main.WorldToScreenPoint(displayB);
		displayB.y = Screen.height - displayB.y;
		displayB.x -= offsetx;
		displayB.y -= offsety;
		
		displayC = Camera.main.WorldToScreenPoint(displayC);
		displayC.y = Screen.height - displayC.y;
		displayC.x -= offsetx;
		displayC.y -= offsety;
		
		

		// Rect takes width and height as its last two arguments: each label is 40 by 40.
		GUI.Label(new Rect(displayA.x, displayA.y, 40, 40), artifactDisplayA);
		GUI.Label(new Rect(displayB.x, displayB.y, 40, 40), artifactDisplayB);
		GUI.Label(new Rect(displayC.x, displayC.y, 40, 40), artifactDisplayC);
	}

	


	void GetArtifactDisplayTextures()
	{
		SetArtifactSymbolTextures();
	}

	/// <summary>
	/// Each symbol string selects one of six textures; any other string leaves that slot's texture
	/// unchanged, at first the one assigned in the inspector.
	/// </summary>
	void SetArtifactSymbolTextures()
	{
		string artifactID1, artifactID2, artifactID3;


		artifactID1 = MyPlayerAttributes.ArtifactsCollected[0].GetSymbolString();
		artifactID2 = MyPlayerAttributes.ArtifactsCollected[1].GetSymbolString();
		artifactID3 = MyPlayerAttributes.ArtifactsCollected[2].GetSymbolString();

		// Looked up again every frame, so codeBlockForSymbols must carry a CodeBlockScript whose
		// six symbol textures are assigned.
		CodeBlockScript codeBlockForArtifactSymbols = codeBlockForSymbols.GetComponent<CodeBlockScript>();
		Texture2D letterM = codeBlockForArtifactSymbols.symbolTexture_M;
		Texture2D letterO = codeBlockForArtifactSymbols.symbolTexture_O;
		Texture2D letterR = codeBlockForArtifactSymbols.symbolTexture_R;
		Texture2D letterL = codeBlockForArtifactSymbols.symbolTexture_L;
		Texture2D letterE = codeBlockForArtifactSymbols.symbolTexture_E;
		Texture2D letterY = codeBlockForArtifactSymbols.symbolTexture_Y;

		if(artifactID1 == "M")
		{
			artifactDisplayA = letterM;
		}
		else if(artifactID1 == "O")
		{
			artifactDisplayA = letterO;
		}
		else if(artifactID1 == "R")
		{
			artifactDisplayA = letterR;
		}
		else if(artifactID1 == "L")
		{
			artifactDisplayA = letterL;
		}
		else if(artifactID1 == "E")
		{
			artifactDisplayA = letterE;
		}
		else if(artifactID1 == "Y")
		{
			artifactDisplayA = letterY;
		}
		
	
		if(artifactID2 == "M")
		{
			artifactDisplayB = letterM;
		}
		else if(artifactID2 == "O")
		{
			artifactDisplayB = letterO;
		}
		else if(artifactID2 == "R")
		{
			artifactDisplayB = letterR;
		}
		else if(artifactID2 == "L")
		{
			artifactDisplayB = letterL;
		}
		else if(artifactID2 == "E")
		{
			artifactDisplayB = letterE;
		}
		else if(artifactID2 == "Y")
		{
			artifactDisplayB = letterY;
		}

		
		if(artifactID3 == "M")
		{
			artifactDisplayC = letterM;
		}
		else if(artifactID3 == "O")
		{
			artifactDisplayC = letterO;
		}
		else if(artifactID3 == "R")
		{
			artifactDisplayC = letterR;
		}
		else if(artifactID3 == "L")
		{
			artifactDisplayC = letterL;
		}
		else if(artifactID3 == "E")
		{
			artifactDisplayC = letterE;
		}
		else if(artifactID3 == "Y")
		{
			artifactDisplayC = letterY;
		}
		
	}

}
