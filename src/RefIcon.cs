using System.Collections.Generic;

/// <summary>
/// An icon: the atlas and the sprite an icon id stands for. SetSprite shows an icon on a sprite:
/// the row's sprite, or the id itself as the sprite's name when there is no row.
/// </summary>
public class RefIcon : RefTable<string, RefIcon>
{
    public string ID;
    public string AtlasName;
    public string SpriteName;

    protected override string RowKey
    {
        get { return ID; }
    }

    /// <summary>
    /// The icons by id.
    /// </summary>
    public static Dictionary<string, RefIcon> icon
    {
        get { return Table; }
    }

    public static void SetSprite(UISprite sprite, string id)
    {
        if (sprite == null)
        {
            return;
        }
        RefIcon row = Find(id);
        sprite.spriteName = row != null ? row.SpriteName : id ?? string.Empty;
    }

    public static void SetSprite(UISprite sprite, int id)
    {
        SetSprite(sprite, id.ToString());
    }

    /// <summary>
    /// Shows guild emblem number icon ("GuildIcon" + number).
    /// </summary>
    public static void SetGuildIcon(UISprite sprite, int icon)
    {
        SetSprite(sprite, "GuildIcon" + icon);
    }

    /// <summary>
    /// Shows the icon of a skill.
    /// </summary>
    public static void SetSkillSprite(UISprite sprite, int skillId)
    {
        RefSkillInfo skill = RefSkillInfo.GetRefSkillInfo(skillId);
        SetSprite(sprite, skill != null ? skill.IconId : string.Empty);
    }
}
