/// <summary>
/// Where a story scene's soldier stands (TSceneSolder.ScenePos, read from the Plot tables by name): None keeps
/// him off the scene, the others are MPlotPlayer.Pos's spots.
/// </summary>
public enum eScenePos
{
	None,
	Middle,
	MiddleLeft,
	MiddleRight,
	Left,
	Right,
}
