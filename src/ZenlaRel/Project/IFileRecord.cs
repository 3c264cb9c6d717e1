namespace ZenlaRel.Project
{
    /// <summary>
    /// A file of a project, as the project code sees it.
    /// </summary>
    public interface IFileRecord
    {
    }
}
