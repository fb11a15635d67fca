/*
 * Holds the module view model that points the module region at the ficha view, and the view model
 * behind the generator tab. When projected, the tab view model fills the scale, department and
 * Alnolor layout lists from their enums and positions each on the value stored in the client
 * configuration. It also reloads the saved price table when a reference is stored. Choosing a
 * scale changes which extra options are visible. AtualizarDto copies the selections into the DTO
 * and, in the same call, writes them back to the client configuration and saves it, so the next
 * opening starts from the last values used.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosBalanca.Views;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosBalanca.ViewModels
{
    public class GeradorArquivosBalancaViewModel : ModuloBase
    {


        /// <summary>
        /// The ficha view is registered by its type name in the module's own region.
        /// </summary>
        public GeradorArquivosBalancaViewModel(IRegionManager regionManager) : base(regionManager,
            Regioes.ModuloGeradorArquivosBalancaRegion, typeof(GeradorArquivoBalancaFichaView).Name,
            new ResolucaoBase())
        {

        }
    }

    public class GeradorArquivoBalancaViewModel : ViewModelDtoBase<GeradorArquivoBalancaDto>,
        IViewModelPrincipal
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// This constructor leaves the configuration service and both commands null. Only the
        /// two-argument constructor sets them up.
        /// </summary>
        public GeradorArquivoBalancaViewModel() : base()
        {
        }

        public GeradorArquivoBalancaViewModel(GeradorArquivoBalancaDto dto,
            IConfiguracaoClientService configuracaoClientService) : base(dto)
        {
            _configuracaoClientService = configuracaoClientService;
            PesquisarDiretorioCommand = new DelegateCommand<string>(PesquisarDiretorio);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco);
        }

        private void PesquisarDiretorio(string diretorio)
        {
            // The command parameter only decides whether the dialog opens at all; the new value
            // always comes from the dialog, not from the parameter.
            if(string.IsNullOrWhiteSpace(diretorio)) return;
            // The dialog's result is not checked, so after a cancel Diretorio becomes whatever
            // SelectedPath holds, which is an empty string for a fresh dialog, and the Required
            // rule then flags it.
            Diretorio = SelecionarDiretorio().ToString();
        }
        private object SelecionarDiretorio()
        {

            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowDialog();
            return folderBrowser.SelectedPath;
        }
        private void RemoverTabelaPreco()
        {
            // Removal stores the null-object DTO rather than null, which is the same value
            // AtualizarDto substitutes when no table is set.
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        /// <summary>
        /// Each read creates a new parameter that opens "TabelaPrecoListaView" and stores the
        /// picked table through the callback.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter =>
            new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", CallbackSelecaoTabelaPrecoCommandParameter, true);

        private void CallbackSelecaoTabelaPrecoCommandParameter(TabelaPrecoDto tabelaPreco) => TabelaPreco = tabelaPreco;

        public Lista<KeyValuePair<string, Balanca>> Balancas
        {
            get { return GetProperty(() => Balancas); }
            set { SetProperty(() => Balancas, value); }
        }

        public Lista<KeyValuePair<string, Departamento>> Departamentos
        {
            get { return GetProperty(() => Departamentos); }
            set { SetProperty(() => Departamentos, value); }
        }

        public Lista<KeyValuePair<string, PadraoArquivoAlnolor>> PadroesArquivoAlnolor
        {
            get { return GetProperty(() => PadroesArquivoAlnolor); }
            set { SetProperty(() => PadroesArquivoAlnolor, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "O 'Diretório' é obrigatório")]
        public string Diretorio
        {
            get { return GetProperty(() => Diretorio); }
            set { SetProperty(() => Diretorio, value); }
        }

        public bool ImprimirDataNaEmbalagemDaEtiqueta
        {
            get { return GetProperty(() => ImprimirDataNaEmbalagemDaEtiqueta); }
            set { SetProperty(() => ImprimirDataNaEmbalagemDaEtiqueta, value); }
        }

        /// <summary>
        /// Set only by the scale selection handler; visible for CAS_CP_XC and FILIZOLA.
        /// </summary>
        public System.Windows.Visibility ImprimirDataNaEmbalagemDaEtiquetaVisivel
        {
            get { return GetProperty(() => ImprimirDataNaEmbalagemDaEtiquetaVisivel); }
            set { SetProperty(() => ImprimirDataNaEmbalagemDaEtiquetaVisivel, value); }
        }

        /// <summary>
        /// Set only by the scale selection handler; visible only for CAS_CP_XC.
        /// </summary>
        public System.Windows.Visibility PadraoArquivoAlnolorVisivel
        {
            get { return GetProperty(() => PadraoArquivoAlnolorVisivel); }
            set { SetProperty(() => PadraoArquivoAlnolorVisivel, value); }
        }

        public DelegateCommand<string> PesquisarDiretorioCommand { get; set; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            // The configuration is read once, and every default below comes from this one
            // snapshot.
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            Balancas = new Lista<KeyValuePair<string, Balanca>>();
            Balancas.Adicionar(HelperEnum.ObterParDeValores<Balanca>());
            Balancas.AlterouItemSelecionadoEvent += BalancasOnAlterouItemSelecionadoEvent;

            Departamentos = new Lista<KeyValuePair<string, Departamento>>();
            Departamentos.Adicionar(HelperEnum.ObterParDeValores<Departamento>());

            Diretorio = configuracaoClient.DiretorioGeradorArquivoBalanca;
            // Items are matched by comparing enum values cast to int, so the stored setting and
            // the list item must share the same numeric value.
            Balancas.Posicionar(a => (int)a.Value == (int)configuracaoClient.BalancaArquivoBalanca);
            Departamentos.Posicionar(a => (int)a.Value == (int)configuracaoClient.DepartamentoArquivoBalanca);
            ImprimirDataNaEmbalagemDaEtiqueta = configuracaoClient.ImprimirDataEmbalagemArquivoBalanca;

            PadroesArquivoAlnolor = new Lista<KeyValuePair<string, PadraoArquivoAlnolor>>();
            PadroesArquivoAlnolor.Adicionar(HelperEnum.ObterParDeValores<PadraoArquivoAlnolor>());
            PadroesArquivoAlnolor.Posicionar(a => (int)a.Value == (int)configuracaoClient.PadraoArquivoAlnolor);

            // The price table is fetched only when a reference is stored. Result blocks this call
            // until the service answers.
            if (!string.IsNullOrEmpty(configuracaoClient.TabelaPrecoBalancaReferencia))
            {
                var tabelaPreco = DadosSistema.GetService()
                    .Canal<ITabelaPrecoModuleService, Task<TabelaPrecoDto>>(s => s.ObterAtivaPorReferencia(configuracaoClient.TabelaPrecoBalancaReferencia))
                    .Result;
                // A null or null-object answer leaves TabelaPreco unchanged.
                if (tabelaPreco.IsNotNull() && !tabelaPreco.Is<TabelaPrecoDtoNull>()) 
                    TabelaPreco = tabelaPreco;
            }

        }

        private void BalancasOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, Balanca> keyValuePair)
        {
            // Both options are collapsed first, so any scale not listed below ends with both
            // hidden; the switch then shows only what the chosen scale uses.
            ImprimirDataNaEmbalagemDaEtiquetaVisivel = System.Windows.Visibility.Collapsed;
            PadraoArquivoAlnolorVisivel = System.Windows.Visibility.Collapsed;
            switch (keyValuePair.Value)
            {
                // CAS_CP_XC shows both the date option and the Alnolor file layout. FILIZOLA shows
                // only the date option.
                case Balanca.CAS_CP_XC:
                    ImprimirDataNaEmbalagemDaEtiquetaVisivel = System.Windows.Visibility.Visible;
                    PadraoArquivoAlnolorVisivel = System.Windows.Visibility.Visible;
                    break;
                case Balanca.FILIZOLA:
                    ImprimirDataNaEmbalagemDaEtiquetaVisivel = System.Windows.Visibility.Visible;
                    break;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type returns at once, without calling the base update either.
            if (!(dto is GeradorArquivoBalancaDto geradorArquivoBalancaDto)) return;
            geradorArquivoBalancaDto.Marca = Balancas.ItemSelecionado.Value;
            geradorArquivoBalancaDto.Departamento = Departamentos.ItemSelecionado.Value;
            // A null table is replaced by the null-object, so the DTO always carries an instance.
            geradorArquivoBalancaDto.TabelaPreco = TabelaPreco ?? new TabelaPrecoDtoNull();
            geradorArquivoBalancaDto.ImprimirDataNaEmbalagemDaEtiqueta = ImprimirDataNaEmbalagemDaEtiqueta;
            geradorArquivoBalancaDto.PadraoArquivoAlnolor = PadroesArquivoAlnolor.ItemSelecionado.Value;


            // The settings are saved on every DTO update, before the base copy and whether or not
            // generation later succeeds.
            var configuracao = _configuracaoClientService.ObterConfiguracao();
            configuracao.SetarDiretorioGeradorArquivoBalanca(Diretorio);
            configuracao.SetarBalancaArquivoBalanca(Balancas.ItemSelecionado.Value);
            configuracao.SetarDepartamentoArquivoBalanca(Departamentos.ItemSelecionado.Value);
            configuracao.SetarPadraoArquivoAlnolor(PadroesArquivoAlnolor.ItemSelecionado.Value);
            configuracao.SetarImprimirDataEmbalagemArquivoBalanca(ImprimirDataNaEmbalagemDaEtiqueta);
            // The table is stored by Id, while ProjectedAsViewModel reloads it through
            // ObterAtivaPorReferencia. With no table, both reference and description are saved as
            // null.
            configuracao.SetarTabelaPrecoBalancaReferencia(TabelaPreco?.Id);
            configuracao.SetarTabelaPrecoBalancaDescricao(TabelaPreco?.Descricao);
            ((IConfiguracaoService)_configuracaoClientService).Salvar(configuracao);

            // The base update runs last, on the same DTO instance that the fields above were
            // written to.
            base.AtualizarDto(ref geradorArquivoBalancaDto);
        }
        public string ToTituloLista() => string.Empty;

        /// <summary>
        /// The form receives this view model's Dto and builds its own
        /// GeradorArquivoBalancaViewModel for its tab.
        /// </summary>
        public IFormulario CriarFormulario() => new GeradorArquivoBalancaFormulario(Dto, _configuracaoClientService);

        public string ToTituloFicha() => "Geração de arquivo para balanças";

        /// <summary>
        /// Evaluated on each read by passing the Gerencial, Administrador and
        /// AdministradorIndustria types to DadosSistema.PodeExecutarFuncao.
        /// </summary>
        public bool MostrarTabelaPreco =>
            DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
    }
}
