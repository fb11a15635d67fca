using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Paths and identity of the PayGo manager: request and temporary files under req,
    /// status and answer under resp, in the manager's own folder, as the other managers do.
    /// </summary>
    public static class TefPayGoClass
    {
        private const string CPayGoDiretorio = @"C:\PAYGO";
        private const string CPayGoArquivoTemp = @"C:\PAYGO\req\intpos.tmp";
        private const string CPayGoArquivoReq = @"C:\PAYGO\req\intpos.001";
        private const string CPayGoArquivoResp = @"C:\PAYGO\resp\intpos.001";
        private const string CPayGoArquivoSts = @"C:\PAYGO\resp\intpos.sts";
        private const string CPayGoNomeExeGerenciadorPadrao = @"C:\PAYGO\PayGo.exe";

        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CPayGoArquivoReq;
            owner.ArquivoResp = CPayGoArquivoResp;
            owner.ArquivoSts = CPayGoArquivoSts;
            owner.ArquivoTemp = CPayGoArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CPayGoNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.PayGo;
            owner.Nome = "TEF_PAYGO";
            owner.DiretorioTef = CPayGoDiretorio;
        }
    }
}
