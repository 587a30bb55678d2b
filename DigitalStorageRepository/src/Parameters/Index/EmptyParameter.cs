/*
 * Member-less class, used by the repositories as a result type that carries no data.
 */
namespace DigitalStorageRepository.Parameters.Index
{
    public class EmptyParameter
    {
    }
}
