/*
 * Checks that the running installation is genuine. It reads the suite's registry record and
 * confirms that the entry named "Servidor G6" is installed in the application's base directory. It
 * then hashes the matching files found there and verifies that product's signed hash against them
 * with a fixed public key. Validar drives the whole flow, and the private helpers only fill the
 * installed-file list beforehand.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
    using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
    using MelriRa.Infrastructure.Crosscutting.Wrapper;

    public class Instalacao
    {
        #region Private Attributes
        private readonly BlackList _blackList;
        private readonly IFileIoWrapper _fileIoWrapper;
        private readonly IRegistroWindowsService _registroWindowsWrapper;
        private readonly IHashWrapper _hashWrapper;
        private readonly IAssinaturaWrapper _assinaturaWrapper;
        /// <summary>
        /// Filled by PopularListaArquivosInstalados during Validar; the List cast in
        /// ProcurarArquivos depends on the constructor creating it as a List.
        /// </summary>
        private readonly IEnumerable<ArquivoInstalado> _arquivosInstalados;
        #endregion

        #region Virtual Attribute
        public virtual BlackList BlackList
        {
            get { return _blackList; }
        }
        #endregion
        /// <summary>
        /// Leaves every dependency and the file list null.
        /// </summary>
        public Instalacao() { }

        public Instalacao(BlackList blackList, IFileIoWrapper fileIoWrapper, IRegistroWindowsService registroWindowsWrapper, IHashWrapper hashWrapper, IAssinaturaWrapper assinaturaWrapper)
        {
            _blackList = blackList;
            _fileIoWrapper = fileIoWrapper;
            _registroWindowsWrapper = registroWindowsWrapper;
            _hashWrapper = hashWrapper;
            _assinaturaWrapper = assinaturaWrapper;
            _arquivosInstalados = new List<ArquivoInstalado>();
        }

        #region Public Methods
        public virtual bool Validar()
        {
            PopularListaArquivosInstalados();

            // A failure of either the registry record's own validity check or its directory check
            // returns false before any file hash is compared.
            var suiteZenrizo = (SuiteZenrizo)_registroWindowsWrapper.LerRegistro();
            if (!suiteZenrizo.Valido())
                return false;

            if (!suiteZenrizo.DiretorioInstalacaoValido("Servidor G6", AppDomain.CurrentDomain.BaseDirectory))
                return false;

            var produto = suiteZenrizo.Produtos.FirstOrDefault(x => x.Descricao == "Servidor G6");

            var chavePublica =
                    "-----BEGIN PUBLIC KEY-----\r\nMIGdMA0GCSqGSIb3DQEBAQUAA4GLADCBhwKBgQCrNawRNV3kiJ5ivnEEFOyMIiUO\r\nv+he2GtjRY8p3m7UepNwNeslK8RCfkcozGmyWV/RouD10vOjq0kDOmOQs01yLLHE\r\n9rcGmAPB0YgzKjgLSYtk/S0Hb76mgyBNodbm6Jqs2YVC2pqSudyngP2hVjyU127X\r\n8x3SKwpbMxbDPS9wmwIBAw==\r\n-----END PUBLIC KEY-----\r\n";
            // If no product has that description, a null hash is passed. The checked text is built
            // from the file hashes in list order, so the search order in
            // PopularListaArquivosInstalados decides its content.
            return _assinaturaWrapper.ValidarAssinaturaComChavePublica(chavePublica, produto?.Hash, HelperString.LinhasParaTexto(_arquivosInstalados.Select(arquivo => arquivo.Hash).ToArray()));
        }
        #endregion

        #region Private Methode
        /// <summary>
        /// Searches the base directory three times, the last using the blacklist's Nome as the
        /// pattern; a file matching more than one pattern is added once per match.
        /// </summary>
        private void PopularListaArquivosInstalados()
        {
            ProcurarArquivos("MelriRa*.*");
            ProcurarArquivos("*Zenrizo.dll");
            ProcurarArquivos(_blackList.Nome);
        }
        private void ProcurarArquivos(string searchPattern)
        {
            var fileNames = _fileIoWrapper.GetFileNames(AppDomain.CurrentDomain.BaseDirectory, searchPattern);
            ((List<ArquivoInstalado>)_arquivosInstalados).AddRange(fileNames.Select(CriarArquivoInstalado));
        }
        private ArquivoInstalado CriarArquivoInstalado(string nomeArquivo)
        {
            return new ArquivoInstalado(_hashWrapper, nomeArquivo);
        }
        #endregion
    }
}
