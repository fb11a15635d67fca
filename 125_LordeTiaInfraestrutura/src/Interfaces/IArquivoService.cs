/*
 * Declares the file and folder operations the installers depend on: copying, clearing and creating
 * folders, copying and deleting files, and clearing attributes. Sistema, for example, copies the
 * PAF folder and Auxiliar.xml through CopiarDiretorio and CopiarArquivo.
 */
using System.IO;

namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IArquivoService
    {
        void CopiarDiretorio(string diretorioOrigem, string diretorioDestino);
        void CriarDiretorio(string diretorio);
        void CopiarArquivo(string arquivo, string diretorioDestino);
        void CopiarDiretorio(string diretorioOrigem, string diretorioDestino, bool overwrite);
        void RemoverAtributoSomenteLeitura(string arquivoFull);
        FileAttributes RemoveAtributo(FileAttributes attributes, FileAttributes attributesToRemove);
        void LimparDiretorio(string diretorio);
        void LimparPasta(string diretorio, string filtro);
        void RemoverArquivo(string arquivo);
    }
}
