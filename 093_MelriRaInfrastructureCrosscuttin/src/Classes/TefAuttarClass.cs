/*
 * Supplies fixed file locations and an executable path for one payment manager, and copies them
 * onto a given ITef object. Later code can then find the request, response, status and temporary
 * files under one base directory.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public static class TefAuttarClass
    {
        #region Campos

        private const string CTefDestaxaDiretorio = @"C:\Auttar_TefIP";
        private const string CTefDestaxaArquivoTemp = @"C:\Auttar_TefIP\req\intpos.tmp";
        private const string CTefDestaxaArquivoReq = @"C:\Auttar_TefIP\req\intpos.001";
        private const string CTefDestaxaArquivoResp = @"C:\Auttar_TefIP\resp\intpos.001";
        private const string CTefDestaxaArquivoSts = @"C:\Auttar_TefIP\resp\intpos.sts";
        private const string CTefDestaxaNomeExeGerenciadorPadrao = @"C:\Program Files (x86)\Auttar\IntegradorTEF-IP\IntegradorTEF-IP.exe";


        #endregion Campos

        #region Metodos

        /// <summary>
        /// Only assigns properties on the passed object; the ref reference itself is never
        /// replaced, and Nome gets a fixed label.
        /// </summary>
        public static void InicializarPropriedades(ref Interfaces.ITef owner)
        {
            owner.ArquivoReq = CTefDestaxaArquivoReq;
            owner.ArquivoResp = CTefDestaxaArquivoResp;
            owner.ArquivoSts = CTefDestaxaArquivoSts;
            owner.ArquivoTemp = CTefDestaxaArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CTefDestaxaNomeExeGerenciadorPadrao;
            owner.Tipo = Types.TefTipo.GerenciadorPadrao.Auttar;
            owner.Nome = "TEF_Auttar";
            owner.DiretorioTef = CTefDestaxaDiretorio;
        }
        
        #endregion //Metodos
    }
}
