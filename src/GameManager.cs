using UnityEngine;

/// <summary>
/// The state that the levels share: one object, made on first use, that outlives level loads.
/// </summary>
public class GameManager : MonoBehaviour {

	static GameManager instance;

	public bool b_LogoPlayed;
	public int Arrow_Pos;
	public int Arrow_indicator;
	public bool spoon_check1;
	public bool spoon_check2;
	public bool box1_check;
	public bool box2_check;
	public bool box3_check;
	public bool box4_check;
	public int counter;
	public int bread_count;

	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject ("GameManager");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<GameManager> ();
			}
			return instance;
		}
	}
}
