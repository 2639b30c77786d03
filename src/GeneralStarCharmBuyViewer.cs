/// <summary>
/// Screen 60601, where a charm is bought. CharmType 0 is protection and 1 is luck.
/// </summary>
public class GeneralStarCharmBuyViewer : SceneViewer
{
	public byte CharmType;
}
