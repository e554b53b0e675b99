/*
 * Sets up to four player slots from a fixed roster, gives each active slot a distinct random spawn
 * point, spawns its character prefab, and draws a portrait for each active slot every GUI pass.
 * Start fills the roster and spawn tables first, then draws the spawn picks, and only then spawns,
 * since spawning reads the chosen indices. Slots are parallel arrays indexed 0 to 3. A slot counts
 * as active only when its input kind is not eCMINull, whatever character it holds.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

	// GUI
	public GameObject	pF_Kaizen;
	public GameObject	pF_Hina;
	public GameObject	pF_Nekuen;
	public GameObject	pF_Mana;
	public GameObject	pF_Psyren;
	public GameObject	pF_Gareth;
	public GameObject	pF_Drake;
	public GameObject	pF_Zieque;

	private enum eCMChar { eCMCNull, eCMCKaizen, eCMCHina, eCMCNekuen, eCMCMana,
			eCMCPsyren, eCMCGareth, eCMCDrake, eCMCZieque };
	private enum eCMInput { eCMINull, eCMIPlayer, eCMIAI };

	private const int			c_iMaxActivePlayers = 4;
	private eCMChar[] 			m_eCMCActor;
	/// <summary>
	/// Drives activity for each slot. Both OnGUI and spawning skip slots whose entry is eCMINull.
	/// </summary>
	private eCMInput[]			m_eCMIPlayerInput;
	public Texture 				tx_LargeCharGUI;
	public Texture 				tx_SmallCharGUI;
	private Vector2[] 			m_v2GUITilePos;

	private const int		c_iMaxSpawnPos = 6;
	/// <summary>
	/// Holds an index into m_v2SpawnPos for each slot. Entries for inactive slots are never
	/// assigned and stay 0.
	/// </summary>
	private int[]			m_iSpawnLocID;
	private const float		c_fZAxis = 0.0f;

	private Vector2[]		m_v2SpawnPos;
	
	// Use this for initialization
	void Start () {
		// GUI
		m_eCMCActor = new eCMChar[c_iMaxActivePlayers];
		m_eCMIPlayerInput = new eCMInput[c_iMaxActivePlayers];
		m_iSpawnLocID = new int[c_iMaxActivePlayers];
		m_v2SpawnPos = new Vector2[c_iMaxSpawnPos];
		m_v2GUITilePos = new Vector2[c_iMaxActivePlayers];

		ReadCharacterActiveStartUpState();
		ReadSpawnLocations();
		RandomizeInitSpawnLocations();

		for (int ii = 0; ii < c_iMaxActivePlayers; ii++)
		{
			m_v2GUITilePos[ii] = Vector2.zero;

			if (m_eCMIPlayerInput[ii] != eCMInput.eCMINull)
			{
				m_v2GUITilePos[ii] = CalculateGUITilePos(m_eCMCActor[ii]);
				PostStartSpawn(m_eCMCActor[ii], ii + 1);
			}
		}

		
	}
	
	// Update is called once per frame
	void Update () {

	}

	private void OnGUI()
	{
		// Display portraits and names in upper corner
		for (int ii = 0; ii < c_iMaxActivePlayers; ii++)
		{
			if (m_eCMIPlayerInput[ii] != eCMInput.eCMINull)
			{
				// Slots are spaced a quarter of the screen apart: slot 0 is centred near 12.5% of
				// the width and slot 3 near 87.5%. The 0.25 by 0.5 texture rect picks one tile
				// from a four-column, two-row sheet.
				GUI.DrawTextureWithTexCoords(new Rect(
											Screen.width * (0.125f + ii*0.25f),
											Screen.height * 0.0625f, 
											64.0f, 64.0f),
											tx_LargeCharGUI,
											new Rect(
											m_v2GUITilePos[ii].x,
											m_v2GUITilePos[ii].y,
											0.25f, 0.5f
									));
				// Overlaps the small icon 8 pixels left of and 12 pixels above the portrait's
				// corner, using the same tile as the portrait.
				GUI.DrawTextureWithTexCoords(new Rect(
											Screen.width * (0.125f + ii*0.25f) - 8.0f,
											Screen.height * (0.0625f) - 12.0f, 
											16.0f, 16.0f),
											tx_SmallCharGUI,
											new Rect(
											m_v2GUITilePos[ii].x,
											m_v2GUITilePos[ii].y,
											0.25f, 0.5f
									));
			}
		}
	}

	private void ReadCharacterActiveStartUpState()
	{
		// 0
		m_eCMCActor[0] = eCMChar.eCMCKaizen;
		m_eCMIPlayerInput[0] = eCMInput.eCMIPlayer;

		// 1
		m_eCMCActor[1] = eCMChar.eCMCDrake;
		// Slot 1 holds Drake but stays inactive because its input is eCMINull, so it is neither
		// spawned nor drawn.
		m_eCMIPlayerInput[1] = eCMInput.eCMINull;

		// 2
		m_eCMCActor[2] = eCMChar.eCMCNull;
		m_eCMIPlayerInput[2] = eCMInput.eCMINull;

		// 3
		m_eCMCActor[3] = eCMChar.eCMCNull;
		m_eCMIPlayerInput[3] = eCMInput.eCMINull;
	}

	private void ReadSpawnLocations()
	{
		m_v2SpawnPos[0] = new Vector2(0.0f, 6.0f);
		m_v2SpawnPos[1] = new Vector2(-4.0f, 1.25f);
		m_v2SpawnPos[2] = new Vector2(4.0f, 1.25f);
		m_v2SpawnPos[3] = new Vector2(-2.0f, 3.0f);
		m_v2SpawnPos[4] = new Vector2(2.0f, 3.0f);
		m_v2SpawnPos[5] = new Vector2(0.0f, 2.5f);
	}

	private void RandomizeInitSpawnLocations()
	{
		for (int ii = 0; ii < c_iMaxActivePlayers; ii++)
		{
			if (m_eCMIPlayerInput[ii] != eCMInput.eCMINull)
			{
				// The integer Random.Range excludes its upper bound, so this yields 0 to 5.
				m_iSpawnLocID[ii] = Random.Range(0, c_iMaxSpawnPos);

				// Don't overlap characters
				if (ii > 0) 
				{
					bool bConflict = true;
					// Rerolls until no earlier active slot shares this index. The loop can end
					// only while active slots number at most c_iMaxSpawnPos; with 4 against 6 it
					// always does.
					while (bConflict)
					{
						bConflict = false;
						for (int jj = ii-1; jj >= 0; jj--)
						{
							if (m_eCMIPlayerInput[jj] != eCMInput.eCMINull 
								&& m_iSpawnLocID[jj] == m_iSpawnLocID[ii])
							{
								bConflict = true;
							}
						}
						if (bConflict)
						{
							m_iSpawnLocID[ii] = Random.Range(0, c_iMaxSpawnPos);
						}
					}
				}

			}
		}
	}

	private void PostStartSpawn( eCMChar a_Character, int a_IDPos )
	{
		// a_IDPos is 1-based, so slot 0 arrives as 1 and reads index 0.
		int spawnPosID = m_iSpawnLocID[a_IDPos - 1];
		GameObject newCharacter;
		switch(a_Character)
		{
		case eCMChar.eCMCKaizen:
			newCharacter = Instantiate(pF_Kaizen,
						new Vector3(m_v2SpawnPos[spawnPosID].x,
									m_v2SpawnPos[spawnPosID].y,
									c_fZAxis),
						Quaternion.identity ) as GameObject;
			break;
		case eCMChar.eCMCDrake:
			newCharacter = Instantiate(pF_Drake,
						new Vector3(m_v2SpawnPos[spawnPosID].x,
									m_v2SpawnPos[spawnPosID].y,
									c_fZAxis),
						Quaternion.identity ) as GameObject;
			break;
		// Only Kaizen and Drake have spawn cases. The other characters fall through to this
		// branch.
		default:
			// Spawn a default of Kaizen ...
			Debug.Log("Warning!  Unexpected character spawn.  Defaulting to Kaizen.");
			newCharacter = Instantiate(pF_Kaizen,
						new Vector3(m_v2SpawnPos[spawnPosID].x,
									m_v2SpawnPos[spawnPosID].y,
									c_fZAxis),
						Quaternion.identity ) as GameObject;
			break;
		}

		// Passes the same 1-based slot number to the spawned player.
		newCharacter.GetComponent<ERCharacter.Player>().setPlayerInputID( a_IDPos );
	}

	private Vector2 CalculateGUITilePos( eCMChar a_Char )
	{
		// Returns the lower-left UV corner of the character's tile. The first four characters sit
		// in the row at y 0.5 and the next four in the row at y 0. For example, Drake maps to
		// (0.5, 0), the third column of the bottom row.
		Vector2 result = Vector2.zero;

		switch(a_Char)
		{
		case eCMChar.eCMCKaizen:
			result = new Vector2(0.0f, 0.5f); break;
		case eCMChar.eCMCHina:
			result = new Vector2(0.25f, 0.5f); break;
		case eCMChar.eCMCNekuen:
			result = new Vector2(0.5f, 0.5f); break;
		case eCMChar.eCMCMana:
			result = new Vector2(0.75f, 0.5f); break;
		case eCMChar.eCMCPsyren:
			result = new Vector2(0.0f, 0.0f); break;
		case eCMChar.eCMCGareth:
			result = new Vector2(0.25f, 0.0f); break;
		case eCMChar.eCMCDrake:
			result = new Vector2(0.5f, 0.0f); break;
		case eCMChar.eCMCZieque:
			result = new Vector2(0.75f, 0.0f); break;
		default:
			// Null and any other value fall back to Kaizen's tile.
			result = new Vector2(0.0f, 0.5f); break;
		}

		return result;
	}

}
