/*
 * Inherits OgeConstants and overrides only the full-packages folder name.
 */
namespace Evvetia.Common.CommonConstants
{
    public class OgeMoscowConstants : OgeConstants    {

        public override string FullPackagesFolderName { get => ""; } 
    }
}
