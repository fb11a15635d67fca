/*
 * Edits the proxy user, password, address and port. It reads them from the GeralServidorDto given
 * at construction, wraps them in text, password and integer view models, and writes them back into
 * the Geral section of a configuration DTO.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    using Servidor.Infra.Model.TiposConfiguracao;

    public class ProxyViewModel : ServicoViewModelBase<GeralServidorDto>
    {
        public ProxyViewModel(GeralServidorDto geralServidorDto)
            : base(geralServidorDto)
        {
        }

        public TextoViewModel Usuario
        {
            get { return GetProperty(() => Usuario); }
            set { SetProperty(() => Usuario, value); }
        }

        public SenhaViewModel Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }

        public TextoViewModel Endereco
        {
            get { return GetProperty(() => Endereco); }
            set { SetProperty(() => Endereco, value); }
        }

        public InteiroViewModel Porta
        {
            get { return GetProperty(() => Porta); }
            set { SetProperty(() => Porta, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Usuario = new TextoViewModel(Dto.UsuarioProxy);
            Senha = new SenhaViewModel(Dto.SenhaProxy);
            Endereco = new TextoViewModel(Dto.EnderecoProxy);
            Porta = new InteiroViewModel(Dto.PortaProxy);
        }

        /// <summary>
        /// Writes into dto.Geral, not into the DTO given to the constructor. It returns silently if
        /// dto is not a ConfiguracaoServidorDto, does not call the base, and needs
        /// ProjectedAsViewModel to have created the wrappers first.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConfiguracao = dto as ConfiguracaoServidorDto;

            if (HelperObject.IsNull(dtoConfiguracao))
                return;

            dtoConfiguracao.Geral.UsuarioProxy = Usuario.Dto;
            dtoConfiguracao.Geral.SenhaProxy = Senha.Dto;
            dtoConfiguracao.Geral.EnderecoProxy = Endereco.Dto;
            dtoConfiguracao.Geral.PortaProxy = Porta.Dto;
        }
    }
}
