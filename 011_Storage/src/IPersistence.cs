/*
 * Declares a contract for types that expose one readable and writable property typed as object.
 */
namespace Storage
{
    public interface IPersistence
    {
        object Persistence { get; set; }
    }
}
