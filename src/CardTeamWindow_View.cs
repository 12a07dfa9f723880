/*
 * Shows and cycles the role label of one reserve slot. recordReservePos[index].No, from 0 to 2,
 * picks the background sprite, text key and colors from three parallel static tables.
 * SetGroupValue resets the role to the slot index when the card in the slot has changed, and
 * ChangeReservePos advances the role by one modulo 3, then redraws the team view.
 */
using UnityEngine;

public partial class CardTeamWindow : BaseWindowWrapper<CardTeamWindow> {

    //自定义成一个预制体
    public class ReservePosGroup : UIGroup {

        /// <summary>
        /// key, bottom and outLine are indexed by the same role number, so each must keep exactly 3
        /// entries to match the modulo 3 in ChangeReservePos.
        /// </summary>
        static string[] key = new string[] {
        "$CardTeam_TeamViewBackUp",
        "$CardTeam_TeamViewAss",
        "$CardTeam_TeamViewHelp"
    };
        static Color[] bottom = new Color[] {
        new Color(0.305882354516379f, 0.545098f, 0.298039216993387f, 1f),
        new Color(0.9411765f, 0.290196061f, 0.282352954f, 1f),
        new Color(0.6509804f, 0.498039228f, 0.2039216f, 1f) };
        static Color[] outLine = new Color[] {
        new Color(0.0392156877907505f, 0.121568628141065f, 0.0274509805624829f, 1),
        new Color(0.317647069062287f, 0.0784313753365627f, 0.0666666734004557f, 1f),
        new Color(0.309803931328233f, 0.2f, 0.0196078443741428f, 1f) };

        UISprite sptBg;
        UILabelEx lblPos;
        int index;

        public override void InitGroup(GameObject _parent) {
            base.InitGroup(_parent);
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
            EventDelegate.Set(groupButton.onClick, ChangeReservePos);
            sptBg = _parent.GetChildControl<UISprite>("Spt_Bg");
            lblPos = _parent.GetChildControl<UILabelEx>("Lbl_Content");
        }

        public void SetGroupValue(int _index) {
            CardInfo _card = BaseWindowWrapper<CardTeamWindow>.instance.teamData.recordReserve[_index];
            index = _index;
            // An empty slot uses sid 0 and hides the group.
            sid = _card == null ? 0 : _card.sId;
            parent.SetActive(_card != null);

            var info = BaseWindowWrapper<CardTeamWindow>.instance.teamData.recordReservePos[_index];
            // The role is reset only when a different card holds the slot, so a chosen role
            // survives refreshes. For example, if slot 1 was cycled to role 2, it keeps 2 while
            // the same card stays; a new card sets it back to 1.
            if (info.sId != sid) {
                info.No = index;
                info.sId = sid;
            }

            RefIcon.SetSprite(sptBg, "ReservePosBg" + info.No);
            lblPos.text = GameMessage.GetLang(key[info.No]);
            lblPos.gradientBottom = bottom[info.No];
            lblPos.gradientTop = Color.white;
            lblPos.effectColor = outLine[info.No];
        }

        void ChangeReservePos() {
            // A new entry is built with type, No and sId copied, then No is advanced and the entry
            // is stored back in the list.
            var srcInfo = BaseWindowWrapper<CardTeamWindow>.instance.teamData.recordReservePos[index];
            var destInfo = new core.CheerCard.data();
            destInfo.type = srcInfo.type;
            destInfo.No = srcInfo.No;
            destInfo.sId = srcInfo.sId;

            destInfo.No++;
            // Wraps the role number, so 2 becomes 0 and the roles cycle 0, 1, 2, 0.
            destInfo.No %= 3;
            BaseWindowWrapper<CardTeamWindow>.instance.teamData.recordReservePos[index] = destInfo;

            RefIcon.SetSprite(sptBg, "ReservePosBg" + destInfo.No);
            lblPos.text = GameMessage.GetLang(key[destInfo.No]);
            lblPos.gradientBottom = bottom[destInfo.No];
            lblPos.gradientTop = Color.white;
            lblPos.effectColor = outLine[destInfo.No];

            // The team view is redrawn so it shows the new role.
            BaseWindowWrapper<CardTeamWindow>.instance.RefreshBattleView();
        }
    }
}
