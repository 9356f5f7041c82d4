/*
 * Start sets the shared character material's main texture to one of five costume textures, chosen
 * by the shared last-selected costume number (1–5). Any other value leaves the texture as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeCheckInGame : MonoBehaviour {
	public Material mat_character;
	public Texture mtex_costume1;
	public Texture mtex_costume2;
	public Texture mtex_costume3;
	public Texture mtex_costume4;
	public Texture mtex_costume5;

	void Start() 
	{
		if (StaticVariables.sv_icostumelastSelected == 1)
		{
			mat_character.mainTexture = mtex_costume1;
		}
		else if (StaticVariables.sv_icostumelastSelected == 2)
		{
			mat_character.mainTexture = mtex_costume2;
		}
		else if (StaticVariables.sv_icostumelastSelected == 3)
		{
			mat_character.mainTexture = mtex_costume3;
		}
		else if (StaticVariables.sv_icostumelastSelected == 4)
		{
			mat_character.mainTexture = mtex_costume4;
		}
		else if (StaticVariables.sv_icostumelastSelected == 5)
                {
                        mat_character.mainTexture = mtex_costume5;
                }
	}

}
