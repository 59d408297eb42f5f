/// <summary>
/// Holds the name of the scene for the loading screen to load.
/// </summary>
public class Globe
{
	public static string loadName;//场景预加载
}
