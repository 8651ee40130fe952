/*
 * Exposes a shared SecurityMock whose encrypt and decrypt methods return the input unchanged and
 * always set status to true.
 */
namespace SelroRel;

public static class SoaBrowser
{
    public static SecurityMock Secure {get; set; } = new();
}

public class SecurityMock
{
    public string EncryptToString(string passw, out bool status) { status = true; return passw; }
    public string DecryptString(string passw, out bool status) { status = true; return passw; }
}
