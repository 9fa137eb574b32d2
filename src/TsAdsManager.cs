using UnityEngine;

public enum AccountName
{
	JalvaNex,
	GarleTec,
	BrameFen,
	TalriZa,
	BrataLio,
    SelvaLin,
    RenbeBex  
};

public enum GameType
{
	Game3D,
	Game2D	
};
/// <summary>
/// Ads can be placed only on the top or the bottom edge.
/// </summary>
public enum AMPosition
{
	Top,
	Bottom
};
