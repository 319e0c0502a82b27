#pragma warning disable 1591

namespace MobilKredit.Droid {
    
    
    /// <summary>
    ///  Třída poskytující odkaz na prostředky aplikace
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.1.0.11")]
    public partial class Resource {
        
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
