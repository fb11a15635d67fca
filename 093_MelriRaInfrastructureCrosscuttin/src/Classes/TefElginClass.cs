/*
 * Configures an ITef object for this payment manager by assigning the file paths it exchanges data
 * through, its type and its name. Unlike the other setup classes shown, it also supplies two
 * alternative executable locations besides the default one.
 */
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Representa a classe para realização das operações referentes ao TEF Elgin.
    /// </summary>
    public static class TefElginClass
    {
        #region Campos

        private const string CElginDiretorio = @"C:\Cliente";
        /// <summary>
        /// The temporary file sits directly in the base directory, not in the Req folder with the
        /// request file.
        /// </summary>
        private const string CElginArquivoTemp = @"C:\Cliente\IntPos.tmp";
        private const string CElginArquivoReq = @"C:\Cliente\Req\IntPos.001";
        private const string CElginArquivoResp = @"C:\Cliente\Resp\IntPos.001";
        private const string CElginArquivoSts = @"C:\Cliente\Resp\IntPos.Sts";
        private const string CElginNomeExeGerenciadorPadrao = @"C:\Cliente\E1_TEFPay_Passivo.exe";
        /// <summary>
        /// Alternative executable locations outside the base directory; both are copied to the
        /// owner alongside the primary path.
        /// </summary>
        private const string CElginNomeExeGerenciadorPadraoSecundario = @"C:\Elgin\TEF\E1_TEFPay_Passivo.exe";
        private const string CElginNomeExeGerenciadorPadraoTerciario = @"C:\Elgin\TEFPassivo\E1_TEFPay_Passivo.exe";


        #endregion //Campos

        #region Metodos

        /// <summary>
        /// Overwrites every path property it touches; the passed reference is never reassigned.
        /// </summary>
        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CElginArquivoReq;
            owner.ArquivoResp = CElginArquivoResp;
            owner.ArquivoSts = CElginArquivoSts;
            owner.ArquivoTemp = CElginArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CElginNomeExeGerenciadorPadrao;
            owner.NomeExecutavelGerenciadorPadraoSecundario = CElginNomeExeGerenciadorPadraoSecundario;
            owner.NomeExecutavelGerenciadorPadraoTerciario = CElginNomeExeGerenciadorPadraoTerciario;
            owner.Tipo = TefTipo.GerenciadorPadrao.Elgin;
            owner.Nome = "TEF_ELGIN";
            owner.DiretorioTef = CElginDiretorio;
        }

        #endregion Metodos
    }
}
