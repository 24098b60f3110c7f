/*
 * Exposes a fixed SDK version string, "5.1.0", through a static getter.
 */
namespace AudienceNetwork
{
    public class SdkVersion
    {
        public static string Build
        {
            get { return "5.1.0"; }
        }
    }
}
