/// <summary>
/// An awakening: the stars and the quality (a card quality value) a card needs, and the
/// evolution stones and gold it costs.
/// </summary>
public class RefQualityUpInfo : RefData<RefQualityUpInfo>
{
    public int StarLevel;
    public int QualityLevel;
    public int EvolutionStoneCount;
    public int GoldCount;

    public static RefQualityUpInfo GetQualityUpInfo(int id)
    {
        return Find(id);
    }
}
