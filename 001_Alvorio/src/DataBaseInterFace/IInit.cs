/*
 * Declares setup from a path that reports through a ClassLog and returns a bool.
 */
namespace DataBaseInterFace
{
    public interface IInit
    {
        bool Initial(string path, ClassLog log);
    }
}
