namespace Allabex.Core
{
    public class WinServiceContext : ApplicationContext
    {
        public bool UseLicensing { get; set; }

        public ProjectClass ProjectClass { get; set; }
    }
}
