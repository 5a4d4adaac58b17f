// The mission's states; LevelControl.Start steps its starting status by one.
public enum GameStatus
{
	Playing,
	Objective,
	Resume,
	Pause,
	Restart,
	Failed,
	Clear
}
