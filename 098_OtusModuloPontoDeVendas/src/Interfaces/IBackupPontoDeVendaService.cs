/*
 * Contract with a single parameterless call that produces a backup and returns nothing.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IBackupPontoDeVendaService
    {
        void GerarBackup();
    }
}
