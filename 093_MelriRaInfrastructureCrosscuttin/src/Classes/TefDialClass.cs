/*
 * Fills an ITef object with this payment manager's fixed directory, request, response, status and
 * temporary file paths, and its default executable path. It also tags the object with the manager
 * type and a name.
 */
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public static class TefDialClass
    {
        #region Campos

        private const string CDialDiretorio = @"C:\TEF_DIAL";
        private const string CDialArquivoTemp = @"C:\TEF_DIAL\req\intpos.tmp";
        private const string CDialArquivoReq = @"C:\TEF_DIAL\req\intpos.001";
        private const string CDialArquivoResp = @"C:\TEF_DIAL\resp\intpos.001";
        private const string CDialArquivoSts = @"C:\TEF_DIAL\resp\intpos.sts";
        private const string CDialNomeExeGerenciadorPadrao = @"C:\TEF_DIAL\tef_dial.exe";

        #endregion //Campos

        #region Metodos

        /// <summary>
        /// The temporary file shares the req folder with the request file. Secondary and tertiary
        /// executable paths are not set here and keep their prior values.
        /// </summary>
        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CDialArquivoReq;
            owner.ArquivoResp = CDialArquivoResp;
            owner.ArquivoSts = CDialArquivoSts;
            owner.ArquivoTemp = CDialArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CDialNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.Dial;
            owner.Nome = "TEF_DIAL";
            owner.DiretorioTef = CDialDiretorio;
        }

        #endregion //Metodos
    }
}
