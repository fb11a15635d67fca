using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service
{
    /// <summary>
    /// The suite's record in the Windows registry: the installed systems with their folders and
    /// hashes, the PAF version, and the entries in the Control Panel's list of programs.
    /// </summary>
    public interface IRegistroWindowsService
    {
        SuiteZenrizo LerRegistro();

        Produto RetornarDadosSistemaSemValidacao(string sistema);

        bool VerificarVersaoDoPaf(int versao);

        void AdicionarSistemaNoRegistro(string descricaoSistema, string diretorio, string hash, string release, int versaoPaf);

        void RemoverSistemaDoRegistro(string descricaoSistema);

        void AdicionarNoPainelDeControle(string sistema, string caminhoExecutavelRemocao, string icone, string release, int tamanhoInstalado);

        void RemoverDoPainelDeControle(string sistema);
    }
}
