/// <summary>
/// Only named, never cast. JUNGLE is 0, the value of an unset area field.
/// </summary>
public enum eArea
{
	JUNGLE,
	CAVE,
	UNDERWATER,
	TREE_TOP,
	BEACH
}
