using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Paths and identity of the GetCard manager: request and temporary files under req,
    /// status and answer under resp, in the manager's own folder, as the other managers do.
    /// </summary>
    public static class TefGetcardClass
    {
        private const string CGetcardDiretorio = @"C:\GETCARD";
        private const string CGetcardArquivoTemp = @"C:\GETCARD\req\intpos.tmp";
        private const string CGetcardArquivoReq = @"C:\GETCARD\req\intpos.001";
        private const string CGetcardArquivoResp = @"C:\GETCARD\resp\intpos.001";
        private const string CGetcardArquivoSts = @"C:\GETCARD\resp\intpos.sts";
        private const string CGetcardNomeExeGerenciadorPadrao = @"C:\GETCARD\GetCard.exe";

        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CGetcardArquivoReq;
            owner.ArquivoResp = CGetcardArquivoResp;
            owner.ArquivoSts = CGetcardArquivoSts;
            owner.ArquivoTemp = CGetcardArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CGetcardNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.GetCard;
            owner.Nome = "TEF_GETCARD";
            owner.DiretorioTef = CGetcardDiretorio;
        }
    }
}
