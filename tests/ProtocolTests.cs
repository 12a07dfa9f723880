using c2a;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void A_request_sent_through_a_session_brings_the_servers_reply_to_the_registered_handler()
    {
        ServerStandIn server = new ServerStandIn("{\"replies\":{\"241/80\":[{\"id\":\"241/80\",\"body\":{\"result\":0,\"uid\":42,\"sessionCode\":\"abc\"}}]}}");
        Session center = new Session(false, "Center_Session");
        center.port = server.centerPort;
        R_Login.data reply = null;
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(241, 80, packet => reply = packet.GetPacketData<R_Login.data>());

        center.Send(make_Af150_Login.Make("user", "secret", "", "device", "", "", "", ""));
        ServerStandIn.Until(() => reply != null, Session.DiapatchAllMessage);

        Assert.Equal(42, reply.uid);
        Assert.Equal("abc", reply.sessionCode);
        center.Logout();
    }
}
