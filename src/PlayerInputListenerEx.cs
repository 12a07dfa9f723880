/// <summary>
/// 已登场，暂时弃用：自适应摇杆输入
/// </summary>
public class PlayerInputListenerEx : PlayerInputListener
{
}
