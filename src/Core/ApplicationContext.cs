namespace Allabex.Core
{
    public class ApplicationContext
    {
        public static ApplicationContext Current { get; set; }
    }
}
