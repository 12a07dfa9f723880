/// <summary>
/// Minor ids in NetMessageClass.ksMsgC2SAndS2C. msgLogin_S2C_Ack is the login reply R_Login (241/80);
/// no caller names the client-version reply's number, 1 is free.
/// </summary>
public enum ksMsgID
{
    msgGetClientVersion_C2S_Nty = 1,
    msgLogin_S2C_Ack = 80
}
