namespace Allabex.Core
{
    public class ProjectClass
    {
    }
}
