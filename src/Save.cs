/// <summary>
/// Serializable container whose only content is one World reference.
/// </summary>
[System.Serializable]

public class Save
{
	public World world;
}
