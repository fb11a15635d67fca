/*
 * Lets the user edit the reseller section (Dto.Revenda) of the server configuration.
 * ProjectedAsViewModel copies each Revenda field into a bindable property, and AtualizarDto writes
 * them back before handing over to the base class. The constructor builds a CNPJ lookup service,
 * behind a proxy taken from the general settings when a Dto exists. PesquisarCnpjCommand runs that
 * lookup on the current Cnpj and fills RazaoSocial, Contato and Email from the result.
 * ReceberEmailDeSuporteVisivel is derived from Email and Cnpj, and the setters of both raise its
 * change notification.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class DadosRevendaViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        private readonly IConsultaCnpjService _consultaCnpjService;

        public DadosRevendaViewModel(ConfiguracaoServidorDto dto)
            : base(dto)
        {
            // The null check reads the base-held Dto, while the four proxy values are read from
            // the dto argument; with no Dto the factory receives a null proxy.
            var proxy = HelperObject.IsNull(Dto) ? null
                : Proxy.Criar()
                    .ComUsuario(dto.Geral.UsuarioProxy.Valor)
                    .ComSenha(dto.Geral.SenhaProxy.Valor)
                    .ComHost(dto.Geral.EnderecoProxy.Valor)
                    .ComPorta(dto.Geral.PortaProxy.Valor)
                    .ObterProxy();

            _consultaCnpjService = ConsultaCnpjServiceFactory.Create(proxy);
            // The command argument is ignored: the lookup always reads the Cnpj property, and the
            // command is enabled only while Cnpj is non-empty.
            PesquisarCnpjCommand = new DelegateCommand<string>
                (x => ConsultarCnpj(), PodeConsultarCnpj);
        }

        public ConsultaCnpjInfo Consulta
        {
            get { return GetProperty(() => Consulta); }
            set { SetProperty(() => Consulta, value); }
        }

        public string RazaoSocial
        {
            get { return GetProperty(() => RazaoSocial); }
            set { SetProperty(() => RazaoSocial, value); }
        }

        public string Contato
        {
            get { return GetProperty(() => Contato); }
            set { SetProperty(() => Contato, value); }
        }

        public string Site
        {
            get { return GetProperty(() => Site); }
            set { SetProperty(() => Site, value); }
        }

        public string WhatsApp
        {
            get { return GetProperty(() => WhatsApp); }
            set { SetProperty(() => WhatsApp, value); }
        }

        public string Email
        {
            get { return GetProperty(() => Email); }
            set
            {
                // The callback re-evaluates ReceberEmailDeSuporteVisivel, because its result
                // depends on Email.
                SetProperty(() => Email, value,
                    () => RaisePropertyChanged(() => ReceberEmailDeSuporteVisivel));
            }
        }

        public bool ReceberEmailDeSuporte
        {
            get { return GetProperty(() => ReceberEmailDeSuporte); }
            set { SetProperty(() => ReceberEmailDeSuporte, value); }
        }

        public BitmapSource ImagemFundo
        {
            get { return GetProperty(() => ImagemFundo); }
            set { SetProperty(() => ImagemFundo, value); }
        }

        public DateTime DataInicioEnvioArquivosBlocoX
        {
            get { return GetProperty(() => DataInicioEnvioArquivosBlocoX); }
            set { SetProperty(() => DataInicioEnvioArquivosBlocoX, value); }
        }

        public string Cnpj
        {
            get{ return GetProperty(() => Cnpj);}
            set
            {
                // Cnpj also feeds ReceberEmailDeSuporteVisivel, so the same notification is raised
                // here.
                SetProperty(() => Cnpj, value,
                    () => RaisePropertyChanged(() => ReceberEmailDeSuporteVisivel));
            }
        }

        public string MensagemRetornoSucessoEnvioSolicitacao
        {
            get { return GetProperty(() => MensagemRetornoSucessoEnvioSolicitacao); }
            set { SetProperty(() => MensagemRetornoSucessoEnvioSolicitacao, value); }
        }

        public Visibility ReceberEmailDeSuporteVisivel
        {
            get
            {
                // Visible only with a non-empty Email and an empty Cnpj. For example, Email "x@y"
                // with no Cnpj is Visible, but the same Email with any Cnpj, or an empty Email, is
                // Collapsed.
                if (string.IsNullOrEmpty(Email) || !string.IsNullOrEmpty(Cnpj))
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public bool PossuiArquivoTransmissaoBlocoX
        {
            // The file is checked on every read, and no change notification is raised, so a
            // binding sees a new value only when it reads the property again.
            get{ return File.Exists(new EnderecoWebServicePafEcf().Arquivo); }
        }

        public bool BloquearAlteracaoCodigoInterno
        {
            get { return GetProperty(() => BloquearAlteracaoCodigoInterno); }
            set { SetProperty(() => BloquearAlteracaoCodigoInterno, value); }
        }

        public bool UtilizarMasterRemote
        {
            get { return GetProperty(() => UtilizarMasterRemote); }
            set { SetProperty(() => UtilizarMasterRemote, value); }
        }

        private void ConsultarCnpj()
        {
            try
            {
                // Clearing first means Consulta ends up null, not holding the previous result,
                // when Consultar throws; the empty catch then leaves the other fields unchanged.
                Consulta = null;
                Consulta = _consultaCnpjService.Consultar(Cnpj);

                RazaoSocial = Consulta.RazaoSocial;
                // FirstOrDefault takes the first phone and the first email. An empty list gives
                // null, which clears Contato or Email. Setting Email also re-raises the visibility
                // notification.
                Contato = Consulta.Telefones.FirstOrDefault();
                Email = Consulta.Emails.FirstOrDefault();
            }
            catch (Exception)
            {
            }
        }

        private bool PodeConsultarCnpj(string arg)
        {
            return !HelperString.IsNullOrEmpty(Cnpj);
        }

        public ICommand<string> PesquisarCnpjCommand { get; set; }

        /// <summary>
        /// The base projection runs before the Revenda fields are copied. Email and Cnpj each raise
        /// the visibility notification as they are assigned.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            RazaoSocial = Dto.Revenda.RazaoSocial;
            Contato = Dto.Revenda.Contato;
            Site = Dto.Revenda.Site;
            WhatsApp = Dto.Revenda.WhatsApp;
            Email = Dto.Revenda.Email;
            ReceberEmailDeSuporte = Dto.Revenda.ReceberEmailDeSuporte;
            // The stored image is decompressed and converted for display; AtualizarDto reverses
            // this with HelperImage.Compress.
            ImagemFundo = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Revenda.ImagemFundo));
            DataInicioEnvioArquivosBlocoX = Dto.Revenda.DataInicioEnvioArquivosBlocoX;
            Cnpj = Dto.Revenda.Cnpj;
            MensagemRetornoSucessoEnvioSolicitacao = Dto.Revenda.MensagemRetornoSucessoEnvioSolicitacao;
            BloquearAlteracaoCodigoInterno = Dto.Revenda.BloquearAlteracaoCodigoInterno;
            UtilizarMasterRemote = Dto.Revenda.UtilizarMasterRemote;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var revenda = dto as ConfiguracaoServidorDto;

            // When dto is not a ConfiguracaoServidorDto, nothing is written and the base update is
            // skipped too.
            if (revenda == null)
                return;

            revenda.Revenda.RazaoSocial = RazaoSocial;
            revenda.Revenda.Contato = Contato;
            revenda.Revenda.Email = Email;
            revenda.Revenda.Site = Site;
            revenda.Revenda.WhatsApp = WhatsApp;
            revenda.Revenda.ReceberEmailDeSuporte = ReceberEmailDeSuporte;
            revenda.Revenda.ImagemFundo = HelperImage.Compress(ImagemFundo);
            revenda.Revenda.DataInicioEnvioArquivosBlocoX = DataInicioEnvioArquivosBlocoX;
            revenda.Revenda.Cnpj = Cnpj;
            revenda.Revenda.MensagemRetornoSucessoEnvioSolicitacao = MensagemRetornoSucessoEnvioSolicitacao;
            revenda.Revenda.BloquearAlteracaoCodigoInterno = BloquearAlteracaoCodigoInterno;
            revenda.Revenda.UtilizarMasterRemote = UtilizarMasterRemote;

            // The base update runs only after every Revenda field has been filled.
            base.AtualizarDto(ref dto);
        }
    }
}
