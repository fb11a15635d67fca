/*
 * Connects the hotel module to a configured card reader. The constructor starts a background
 * worker that reads the client configuration and, if a reader brand other than None is set, builds
 * a factory for that brand and model and stores it. EnviarInformacaoCartao and LerCartao read the
 * configuration again on each call, turn the model into its enum integer and the port into a
 * number, and pass these to the stored factory. Because setup runs asynchronously, the factory can
 * still be null when a call arrives. Both public methods write any exception to the console and
 * rethrow it.
 */
#region Using

using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Classes;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Classes.Acs;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Interfaces;
using Otus.Modulo.Hospedagens.Interfaces;

#endregion

namespace Otus.Modulo.Hospedagens.Services
{
    public class LeitorCartaoService : ILeitorCartaoService
    {
        #region Private Atributes

        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Assigned by the background worker after construction, so it cannot be readonly. It stays
        /// null until the worker finishes, or for good when the configuration names no supported
        /// brand.
        /// </summary>
        private ILeitorCartaoFactory _leitorCartao;
        /// <summary>
        /// Runs InstanciarLeitorCartao off the calling thread, so the constructor returns before
        /// configuration is read and the reader is built.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorkerInicializacao = new BackgroundWorker();

        #endregion

        public LeitorCartaoService(IConfiguracaoClientService configuracaoClientService)
        {
            // Must be set before Inicializar, because the worker reads configuration through this
            // service.
            _configuracaoClientService = configuracaoClientService;
            Inicializar();
        }

        private void Inicializar()
        {
            // When a reader already exists, the handler is removed first so the += below leaves it
            // attached once, not twice.
            if (_leitorCartao != null)
                _backgroundWorkerInicializacao.DoWork -= BkwOnDoWork;

            _backgroundWorkerInicializacao.DoWork += BkwOnDoWork;
            // BackgroundWorker.RunWorkerAsync throws if the worker is already running, so a new
            // run starts only when the previous one has ended.
            if (!_backgroundWorkerInicializacao.IsBusy)
                _backgroundWorkerInicializacao.RunWorkerAsync();
        }


        void BkwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            InstanciarLeitorCartao();
        }

        private void InstanciarLeitorCartao()
        {
            ConfiguracaoClient config = _configuracaoClientService.ObterConfiguracao();

            // A missing reader section or a None brand returns early and leaves _leitorCartao
            // null, so LerCartao later throws its configuration message.
            if (config.LeitorCartao == null)
                return;

            if (config.LeitorCartao.Marca == HelperEnum.RetornarDescricao(MarcaLeitorCartao.None))
                return;

            // Brand and model are stored in configuration as description strings and mapped back
            // to enum values here.
            MarcaLeitorCartao marca = HelperEnum.RetornarValorPelaDescription<MarcaLeitorCartao>(config.LeitorCartao.Marca);
            ModeloLeitorCartao modelo = HelperEnum.RetornarValorPelaDescricao<ModeloLeitorCartao>(config.LeitorCartao.Modelo);

            _leitorCartao = RetornarLeitorCartaoPelaMarcaEModelo(marca, modelo);
        }

        private ILeitorCartaoFactory RetornarLeitorCartaoPelaMarcaEModelo(MarcaLeitorCartao marca, ModeloLeitorCartao modelo)
        {
            ILeitorCartaoFactory funcionografico = null;

            // Only the Acs brand yields a factory. Any other brand falls to default, and the
            // method returns null.
            switch (marca)
            {
                case MarcaLeitorCartao.Acs:
                    funcionografico = new LeitorCartaoFactory<Acs>(modelo);
                    break;
                default:
                    break;
            }

            if (funcionografico == null)
                return null;

            // The port string is copied from a fresh configuration read, not from the config
            // object used by the caller.
            funcionografico.Porta = _configuracaoClientService.ObterConfiguracao().LeitorCartao.Porta;
            return funcionografico;
        }

        public void EnviarInformacaoCartao(
                                            string senhaHotel,
                                            int numeroCartaoQuarto,
                                            string numeroQuarto,
                                            int quantidadeCartoes,
                                            int guestSn,
                                            DateTime dataInicial,
                                            DateTime dataFinal,
                                            string pubDoor
                                          )
        {
            try
            {
                var config = _configuracaoClientService.ObterConfiguracao();

                // The reader receives the model as the enum's integer value rather than its
                // description.
                Int32 modelo = (Int32)HelperEnum.RetornarValorPelaDescricao<ModeloLeitorCartao>(config.LeitorCartao.Modelo);
                Int32 porta = HelperString.ToInt(HelperString.ApenasNumeros(config.LeitorCartao.Porta));
                // The third argument is fixed at 0 here, where LerCartao passes 1 in the same
                // position. The validity dates are sent as strings in the DataHoraSimplificado
                // format.
                _leitorCartao.EnviarInformacaoCartao(porta, 
                                                     modelo, 
                                                     0, 
                                                     senhaHotel, 
                                                     numeroCartaoQuarto, 
                                                     guestSn, 
                                                     numeroQuarto, 
                                                     quantidadeCartoes, 
                                                     "",
                                                     pubDoor,
                                                     HelperDate.FormatarData(dataInicial, FormatoData.DataHoraSimplificado), 
                                                     HelperDate.FormatarData(dataFinal, FormatoData.DataHoraSimplificado));
            }
            catch (Exception ex)
            {
                
                Console.WriteLine(ex);
                // A bare throw rethrows the exception with its original stack trace after it has
                // been logged.
                throw;
            }
        }

        public RetornoLeituraCartao LerCartao(string senhaHotel)
        {
            try
            {
                // Catches the case where the background setup has not finished yet or never
                // produced a reader.
                if (HelperObject.IsNull(_leitorCartao))
                    throw new Exception("Configuração do leitor não encontrada.");

                var config = _configuracaoClientService.ObterConfiguracao();

                Int32 modelo = (Int32)HelperEnum.RetornarValorPelaDescricao<ModeloLeitorCartao>(config.LeitorCartao.Modelo);
                Int32 porta = HelperString.ToInt(HelperString.ApenasNumeros(config.LeitorCartao.Porta));

                return _leitorCartao.LerCartao(porta, modelo, 1, senhaHotel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
