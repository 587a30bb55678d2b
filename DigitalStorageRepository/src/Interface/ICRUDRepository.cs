/*
 * Contract for generic create, delete and update operations, none of which returns a value.
 */
namespace DigitalStorageRepository.Interface
{
    public interface ICRUDRepository
    {
        void Create<T>(T parameter);

        void Delete<T>(T parameter);

        void Update<T>(T parameter);
    }
}
