using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
        /// <summary>
    /// Class TefSitefClass
    /// </summary>
    public static class TefSitefClass
    {
        /// <summary>
        /// The c sitef diretorio
        /// </summary>
        private const string CSitefDiretorio = @"C:\Client";
        /// <summary>
        /// The c sitef arquivo temp
        /// </summary>
        private const string CSitefArquivoTemp = @"C:\Client\req\intpos.tmp";
        /// <summary>
        /// The c sitef arquivo req
        /// </summary>
        private const string CSitefArquivoReq = @"C:\Client\req\intpos.001";
        /// <summary>
        /// The c sitef arquivo resp
        /// </summary>
        private const string CSitefArquivoResp = @"C:\Client\resp\intpos.001";
        /// <summary>
        /// The c sitef arquivo STS
        /// </summary>
        private const string CSitefArquivoSts = @"C:\Client\resp\intpos.sts";
        /// <summary>
        /// The c sitef nome exe gerenciador padrao
        /// </summary>
        private const string CSitefNomeExeGerenciadorPadrao = @"C:\Client\ClientSitef.exe";

        public const string ArquivoControleSitefConfirmarTransacoes = @"sitefConfirmarTransacoes";

        /// <summary>
        /// Inicializa as propriedades do gerenciador padrão Sitef.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public static void InicializarPropriedades(ref ITef owner)
        {
            // Request and temporary files go under C:\Client\req, and answer and status files
            // under C:\Client\resp. Tipo decides which parsing rules answers get, such as the card
            // number from field 10.
            owner.ArquivoReq = CSitefArquivoReq;
            owner.ArquivoResp = CSitefArquivoResp;
            owner.ArquivoSts = CSitefArquivoSts;
            owner.ArquivoTemp = CSitefArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CSitefNomeExeGerenciadorPadrao;

            owner.Tipo = Types.TefTipo.GerenciadorPadrao.Sitef;
            owner.Nome = "TEF_SITEF";
            owner.DiretorioTef = CSitefDiretorio;
        }
        
        /// <summary>
        /// Creates an empty file, truncating any existing file of that name. Nothing is written
        /// into it.
        /// </summary>
        public static void SalvarArquivoDeControleSitef(string nome)
        {
            using(new StreamWriter(nome, false))
            {                
            }
        }

        /// <summary>
        /// A missing file is skipped without error.
        /// </summary>
        public static void ApagarArquivoDeControleSitef(string nome)
        {
            if (System.IO.File.Exists(nome))
            {
                System.IO.File.Delete(nome);
            }
        }


    }
}
