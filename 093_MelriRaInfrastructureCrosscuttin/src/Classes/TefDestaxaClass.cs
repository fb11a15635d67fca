using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Paths and identity of the Destaxa manager: request and temporary files under req,
    /// status and answer under resp, in the manager's own folder, as the other managers do.
    /// </summary>
    public static class TefDestaxaClass
    {
        private const string CDestaxaDiretorio = @"C:\DESTAXA";
        private const string CDestaxaArquivoTemp = @"C:\DESTAXA\req\intpos.tmp";
        private const string CDestaxaArquivoReq = @"C:\DESTAXA\req\intpos.001";
        private const string CDestaxaArquivoResp = @"C:\DESTAXA\resp\intpos.001";
        private const string CDestaxaArquivoSts = @"C:\DESTAXA\resp\intpos.sts";
        private const string CDestaxaNomeExeGerenciadorPadrao = @"C:\DESTAXA\Destaxa.exe";

        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CDestaxaArquivoReq;
            owner.ArquivoResp = CDestaxaArquivoResp;
            owner.ArquivoSts = CDestaxaArquivoSts;
            owner.ArquivoTemp = CDestaxaArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CDestaxaNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.Destaxa;
            owner.Nome = "TEF_DESTAXA";
            owner.DiretorioTef = CDestaxaDiretorio;
        }
    }
}
