/*
 * Reads and writes typed configuration values by string key.
 */
namespace CupMaster.Commons.Services
{
    public interface IConfigurationServices
    {
        T Get<T>(string key);

        void  Set<T>(string key,T data);
    }
}
