/*
 * Holds the platform service given to the constructor and exposes it read-only through Platform.
 */
using BRIVANIX;

namespace TestAuthentication3
{
    public class AppLandscape
    {
        private readonly IPlatformService _platformService;

        public IPlatformService Platform => _platformService;

        public AppLandscape(IPlatformService platformService)
        {
            _platformService = platformService;
        }
    }
}
