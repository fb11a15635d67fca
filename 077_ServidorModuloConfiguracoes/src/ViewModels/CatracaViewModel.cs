/*
 * Lets the user edit the Catraca section of a server configuration DTO. ProjectedAsViewModel
 * copies the Dto.Catraca values into bindable properties, and the screen edits those properties.
 * AtualizarDto then writes them back into the Catraca section of the DTO it is given and hands
 * that DTO on to the base class. PesquisarDiretorioCommand fills Diretorio from a folder picker,
 * and Valido is fixed at true.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Servidor.Infra.Model.TiposConfiguracao;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class CatracaViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        public CatracaViewModel(ConfiguracaoServidorDto dto) : base(dto)
        {
            PesquisarDiretorioCommand = new DelegateCommand<string>(PesquisarDiretorio);
        }

        private void PesquisarDiretorio(string diretorio)
        {
            // The command parameter only acts as a gate. A null or blank argument leaves Diretorio
            // unchanged, and the dialog's path is used in place of the argument.
            if (!string.IsNullOrWhiteSpace(diretorio))
                Diretorio = SelecionarDiretorio().ToString();
        }

        /// <summary>
        /// Returns SelectedPath typed as object, which PesquisarDiretorio turns back into a string
        /// with ToString.
        /// </summary>
        private object SelecionarDiretorio()
        {
            var folder = new FolderBrowserDialog();
            folder.ShowDialog();
            return folder.SelectedPath;
        }

        public string Diretorio
        {
            get => GetProperty(() => Diretorio);
            set => SetProperty(() => Diretorio, value);
        }

        public ComboBoxViewModel StatusComandaAposRecolhimento
        {
            get => GetProperty(() => StatusComandaAposRecolhimento);
            set => SetProperty(() => StatusComandaAposRecolhimento, value);
        }

        public bool GerarArquivosPreVenda
        {
            get => GetProperty(() => GerarArquivosPreVenda);
            set => SetProperty(() => GerarArquivosPreVenda, value);
        }

        public bool GerarArquivosMesaContaCliente
        {
            get => GetProperty(() => GerarArquivosMesaContaCliente);
            set => SetProperty(() => GerarArquivosMesaContaCliente, value);
        }

        public ICommand PesquisarDiretorioCommand { get; set; }

        /// <summary>
        /// The base projection runs before the Catraca fields are copied out of Dto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            
            // The stored status is wrapped in a new ComboBoxViewModel, and AtualizarDto reads it
            // back through that wrapper's Dto property.
            StatusComandaAposRecolhimento = new ComboBoxViewModel(Dto.Catraca.StatusComandaAposRecolhimento);
            GerarArquivosPreVenda = Dto.Catraca.GerarArquivosPreVenda;
            GerarArquivosMesaContaCliente = Dto.Catraca.GerarArquivosMesaContaCliente;
            Diretorio = Dto.Catraca.Diretorio;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConfiguracao = dto as ConfiguracaoServidorDto;
            // If dto is not a ConfiguracaoServidorDto, the cast yields null and the method returns
            // without calling the base update.
            if (dtoConfiguracao.IsNull()) return;

            dtoConfiguracao.Catraca.Diretorio = Diretorio;
            dtoConfiguracao.Catraca.StatusComandaAposRecolhimento = StatusComandaAposRecolhimento.Dto;
            dtoConfiguracao.Catraca.GerarArquivosPreVenda = GerarArquivosPreVenda;
            dtoConfiguracao.Catraca.GerarArquivosMesaContaCliente = GerarArquivosMesaContaCliente;
            // The base update receives the cast reference only after its Catraca section has been
            // filled.
            base.AtualizarDto(ref dtoConfiguracao);
        }

        /// <summary>
        /// This tab has no field rules, so it never blocks saving.
        /// </summary>
        public override bool Valido => true;
    }

}
