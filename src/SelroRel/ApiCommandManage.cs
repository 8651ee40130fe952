/*
 * Declares ApiCommandManage, an enum with no members, in namespace TalbeToGateway.
 */
namespace TalbeToGateway
{
    public enum ApiCommandManage
    {
    }
}
