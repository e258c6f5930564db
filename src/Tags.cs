/// <summary>
/// Tag strings used to find the player, controller and blocking walls.
/// </summary>
public class Tags
{
	public const string player = "Player";
	public const string blocking = "Blocking"; // blocking walls
	public const string gameController = "GameController";
}
