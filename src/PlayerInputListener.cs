/*
 * Turns ground and object clicks into movement and talk requests. Outside tower defense, a double
 * click within 0.3 seconds sends Run and a held button sends Move, each followed by a 0.25 second
 * lock on the static canInput flag. Releasing over an object sends Talk. In tower defense both
 * click kinds go to TdClickGroundHandle.
 */
using System.Collections;
using UnityEngine;

//玩家点击
public class PlayerInputListener : InputListener
{
    private bool isMouseDown = false;
    private bool isMouseMove = false;
    private float lastClickTime = 0;
    private const float DoubleClickTime = 0.3f;
    private Vector3 lastMouseDest = Vector3.zero;

    /// <summary>
    /// Shared by every listener instance; ResetDelayInput clears it and OnDisable restores it.
    /// </summary>
    [System.NonSerialized]
    public static bool canInput = true;
    private const float DelayInput = 0.25f;

    protected override void OnClick_Ground(Vector3 _dest)
    {
        // 箭塔防御模式，（鼠标移动+走动，改代码点鼠标移动）
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.DT_TOWER_DEFENSE)
        {
            TdClickGroundHandle(_dest);
            return;
        }
        
        if (!Singleton<DungeonMgr>.Instance.IsCanInput())
        {
            return;
        }

        // Clicks are dropped while FocusActor has no target.
        var target = FocusActor.Instance.Target;
        if (null == target)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            // Double click example: clicks at 10.0 and 10.2 seconds are 0.2 apart, under 0.3, so
            // Run is sent and lastClickTime resets to 0, so a third click starts a new pair.
            if (Time.time - lastClickTime < DoubleClickTime)
            {
                // 双击
                lastClickTime = 0;

                var indicatorMgr = PluginSingleton<IndicatorMgr>.Instance;
                indicatorMgr.Play(_dest);

                // should reset canInput, if time out, use coroutine to reset
                Req.SendMsg(ReqType.Run, _dest);

                StartCoroutine(ResetDelayInput());
                return;
            }
            else
            {
                // 单击
                lastClickTime = Time.time;
            }
        }

        // A held button keeps sending Move, throttled by canInput to one request per 0.25 seconds;
        // the press frame of a single click sends one as well.
        if (Input.GetMouseButton(0) && isMouseDown
            && canInput)
        {
            PluginSingleton<IndicatorMgr>.Instance.Play(_dest);

            //使用了延时判断, reset in timeout
            Req.SendMsg(ReqType.Move, _dest);
            StartCoroutine(ResetDelayInput());
        }
    }

    //箭塔防御模式点击地面的操作相当于摇杆+自动攻击
    private void TdClickGroundHandle(Vector3 _dest)
    {
        //up就发释放，否则就走不同的逻辑
        if (Input.GetMouseButtonUp(0))
        {
            // On release, a drag sends nothing and a plain tap sends TDMove to the point.
            isMouseDown = false;
            if (isMouseMove)
            {
                return;
            }

            Req.SendMsg(ReqType.TDMove, _dest);

            var indicatorMgr = PluginSingleton<IndicatorMgr>.Instance;
            indicatorMgr.Play(_dest);
        }
        
        // While held, once a drag is detected, TDMouseMove is sent each frame with the press point
        // mirrored away from the cursor: a press at (0,0,0) with the cursor at (2,0,1) gives
        // (-2,0,-1).
        if (Input.GetMouseButton(0))
        {
            if (!isMouseDown)
            {
                lastMouseDest = _dest;
                isMouseMove = false;
                isMouseDown = true;
            }

            // Distance ignores Y; past TDMouseMoveDis the press counts as a drag until the next
            // press.
            if (!isMouseMove)
            {
                // 鼠标按下之后判断移动，设置一个tag，只要发生移动就设为true
                if (Vector3.Distance(lastMouseDest.SetY(0), _dest.SetY(0)) > PluginSingleton<GeneralDefine>.Instance.TDMouseMoveDis)
                {
                    isMouseMove = true;
                }
            }
            else
            {
                // enevt msg
                Req.SendMsg(ReqType.TDMouseMove, lastMouseDest - (_dest - lastMouseDest));
            }
            
        }
    }

    protected override void OnClick_Object(GameObject _object, Vector3 _dest)
    {
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.DT_TOWER_DEFENSE)
        {
            TdClickGroundHandle(_dest);
            return;
        }
        
        if (!Singleton<DungeonMgr>.Instance.IsCanInput())
        {
            return;
        }

        // Talk fires on release, only for objects ObjectControlMgr tracks as fight objects, and
        // outlines the target.
        if (Input.GetMouseButtonUp(0))
        {
            BaseObject BaseObject = _object.GetComponent<BaseObject>();
            BaseFightObj fightObj = Singleton<ObjectControlMgr>.Instance.GetObject<BaseFightObj>(BaseObject.sid);
            if (fightObj == null)
            {
                return;
            }

            ActorProjectorMgr.SetTargetOutLine(BaseObject);
            Req.SendMsg(ReqType.Talk, BaseObject.sid, fightObj.RefreshId);
        }
    }
    
    private IEnumerator ResetDelayInput()
    {
        // canInput stays false for 0.25 seconds after each Run or Move request.
        canInput = false;
        yield return new WaitForSeconds(DelayInput);
        canInput = true;
    }

    // Coroutines stop when the listener is disabled, so release the shared lock here.
    private void OnDisable()
    {
        canInput = true;
    }
    
    //外发事件缺失玩法带来的misc操作
    protected override void OnTest()
    {
        base.OnTest();
    }
} 
