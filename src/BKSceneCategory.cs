/// <summary>
/// Values of BKScene.category: TERCIARY is the normal run, TUTORIAL the tutorial's own chunks.
/// SceneManager also uses 10 (toucan ride), 12 (treetop) and 21 (canopy ride) as literals.
/// </summary>
public static class BKSceneCategory
{
	public const int TERCIARY = 0;
	public const int TUTORIAL = 30;
}
