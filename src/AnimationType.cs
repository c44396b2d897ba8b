/// <summary>
/// Two animation kinds, ROLL and JUMP, with explicit values zero and one.
/// </summary>
public enum AnimationType
{
	ROLL = 0,
	JUMP = 1
}
