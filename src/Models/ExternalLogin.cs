/*
 * Plain data holder of three strings describing a login at an external provider.
 */
namespace mvcClassicgrid.Models
{
    public class ExternalLogin
    {
        public string Provider { get; set; }
        public string ProviderDisplayName { get; set; }
        public string ProviderUserId { get; set; }
    }
}
