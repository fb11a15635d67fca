/*
 * Declares backup generation returning strings, restore from a file path, automatic generation,
 * schema export, and a read-only started flag.
 */
using System.Collections.Generic;

namespace Servidor.Infra.Interfaces
{
    public interface IBackupService
    {
        IEnumerable<string> GerarBackup();
        void RestaurarBackup(string caminhoArquivo);
        bool Iniciado { get; }
        void GerarBackupAutomatico();
        void ExportarSchemas();
    }
}
