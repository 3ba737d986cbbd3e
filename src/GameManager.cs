/// <summary>
/// Run-wide state that outlives scene loads: adcount, which InGameUI uses to alternate the ad
/// networks.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();
    public int adcount;
}
