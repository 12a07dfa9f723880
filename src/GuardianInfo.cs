public class GuardianInfo
{
}
