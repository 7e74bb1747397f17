// Stand-in for InControl's NativeInputDeviceProfile (input library): a known controller, matched to a
// device by its vendor and product ids (exactly, or by its name among the known names).
using System.Collections.Generic;

namespace InControl
{
    public class NativeInputDeviceProfile
    {
        public ushort VendorID;

        public ushort ProductID;

        public List<string> KnownNames = new List<string>();

        public List<RuntimePlatformName> SupportedPlatforms = new List<RuntimePlatformName>();

        public enum RuntimePlatformName
        {
            Windows,
            OSX
        }

        public bool IsSupportedOnThisPlatform
        {
            get
            {
                UnityEngine.RuntimePlatform platform = UnityEngine.Application.platform;
                bool windows = platform == UnityEngine.RuntimePlatform.WindowsPlayer || platform == UnityEngine.RuntimePlatform.WindowsEditor;
                bool osx = platform == UnityEngine.RuntimePlatform.OSXPlayer || platform == UnityEngine.RuntimePlatform.OSXEditor;
                return this.SupportedPlatforms.Count == 0 || (windows && this.SupportedPlatforms.Contains(RuntimePlatformName.Windows)) || (osx && this.SupportedPlatforms.Contains(RuntimePlatformName.OSX));
            }
        }

        public bool IsExactMatch(NativeDeviceInfo _deviceInfo)
        {
            return this.VendorID == _deviceInfo.vendorID && this.ProductID == _deviceInfo.productID;
        }

        public bool IsKnownMatch(NativeDeviceInfo _deviceInfo)
        {
            return this.KnownNames.Contains(_deviceInfo.name);
        }
    }
}
