using System;

/// <summary>
/// A dream gift pack on sale: its recharge product, label (limited or permanent), type, and when
/// it goes on and off sale. Recommended packs sort first, then by the time left on sale.
/// </summary>
public class DreamGiftInfo : IComparable<DreamGiftInfo>
{
    public int aId;
    public core.RechargeData.data rechargeData;
    public core.DGActivityInfo.GiftLabel giftLable;
    public core.DGActivityInfo.GiftType giftType;
    public bool isRecommentd;
    //距上架和下架的秒数
    public int onSaleRemain;
    public int offSaleRemain;
    public DateTime offSaleTime;

    public DreamGiftInfo(core.DGGiftInfo.data _data)
    {
        aId = _data.aId;
        rechargeData = _data.rechargeData;
        giftLable = (core.DGActivityInfo.GiftLabel)_data.giftLabel;
        giftType = (core.DGActivityInfo.GiftType)_data.giftType;
        isRecommentd = _data.isRecommend;
        onSaleRemain = _data.onSaleRemain;
        offSaleRemain = _data.offSaleRemain;
        offSaleTime = PluginSingleton<VersionMgr>.Instance.serverNow.AddSeconds(_data.offSaleRemain);
    }

    public int CompareTo(DreamGiftInfo _other)
    {
        if (isRecommentd != _other.isRecommentd)
            return isRecommentd ? -1 : 1;
        return offSaleRemain.CompareTo(_other.offSaleRemain);
    }
}
