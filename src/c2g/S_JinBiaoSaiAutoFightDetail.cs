/*
 * Carries three remaining-time counts with the player and room records; player and room have no
 * default and stay null until set.
 */
namespace c2g
{
    /// <summary>
    /// Reply 21/36, the answer to make_C1524_JinBiaoSaiAutoFightDetail.
    /// </summary>
    public class S_JinBiaoSaiAutoFightDetail
    {
        public class data
        {
            public int showRemain;
            public int beginRemain;
            public int endRemain;
            public core.JinBiaoSaiPlayer.data player;
            public core.JinBiaoSaiRoom.data room;
        }
    }
}
