using UnityEngine;

/// <summary>
/// Reconnects the game session when it is lost in the game: a try every RetrySeconds, at most
/// MaxTries, then the "connection abnormal" prompt, whose answer (EndRetry) stops trying and
/// closes the session. While another screen uses the connecting window
/// (isOtherFunctionUsingConnectingWindow) no try is made. Launch calls Update every frame.
/// </summary>
public class ReConnectTimer : PluginSingleton<ReConnectTimer>
{
    private const float RetrySeconds = 3f;
    private const int MaxTries = 5;

    public bool isOtherFunctionUsingConnectingWindow;
    private bool hooked;
    private bool retrying;
    private int tries;
    private float nextTry;

    public void Update()
    {
        if (!hooked && Session.session != null)
        {
            EventDelegate.Add(Session.session.onSocketError, OnLost);
            EventDelegate.Add(Session.session.onConnectCallback, OnConnected);
            hooked = true;
        }
        if (!retrying || isOtherFunctionUsingConnectingWindow || Time.time < nextTry)
        {
            return;
        }
        if (tries >= MaxTries)
        {
            retrying = false;
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ConnectServerAbnormal"), EndRetry, null);
            return;
        }
        tries++;
        nextTry = Time.time + RetrySeconds;
        Session.session.Connect(Session.session.domainName, Session.session.port);
    }

    /// <summary>
    /// Stops trying; the session is closed, so the player starts again from the login screen.
    /// </summary>
    public void EndRetry()
    {
        retrying = false;
        tries = 0;
        Session.session.Logout();
    }

    private void OnLost()
    {
        // Only a session lost in the game is retried; a failed login shows its own prompt.
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id != 0 && !retrying)
        {
            retrying = true;
            tries = 0;
            nextTry = Time.time + RetrySeconds;
        }
    }

    private void OnConnected()
    {
        retrying = false;
        tries = 0;
    }
}
