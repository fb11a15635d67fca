/*
 * Creates one T at construction and exposes it through Versao.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class SintegraFactory<T> where T : new()
    {
        public SintegraFactory()
        {
            Versao = new T();
        }

        public T Versao { get; }
    }
}
