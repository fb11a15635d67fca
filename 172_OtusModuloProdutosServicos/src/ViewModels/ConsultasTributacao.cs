/*
 * Read-only forms for tax data returned by the IMendes module service: IS and IBS/CBS data as
 * SaneamentoGradePeriodoDto, and a federal variant over SaneamentoGradeGrupoDto. When navigation
 * parameters arrive, a ficha view model reads a reference string and calls IIMendesModuleService
 * synchronously. It stores the returned DTO and builds a formulario, which wraps the DTO in a view
 * model placed inside a single tab. The ficha's Dto property doubles as a load guard, so later
 * parameter notifications change nothing. The wrapped view models accept no edits: they are always
 * valid, report no pendencies and never write back to the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    /// <summary>
    /// Tab for the IS ficha; passes two fixed labels and the principal view model to
    /// AbaPrincipalViewModelBase.
    /// </summary>
    public class ConsultarTributacaoIsIMendesAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConsultarTributacaoIsIMendesAbaViewModel(IViewModelPrincipal viewModel)
            : base("TRIBUTAÇÃO IS", "Retornada da IMendes", viewModel) { }
    }

    /// <summary>
    /// IBS/CBS counterpart of the IS tab, differing only in its first label.
    /// </summary>
    public class ConsultarTributacaoIbsCbsIMendesAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConsultarTributacaoIbsCbsIMendesAbaViewModel(IViewModelPrincipal viewModel)
            : base("TRIBUTAÇÃO IBS/CBS", "Retornada da IMendes", viewModel) { }
    }

    /// <summary>
    /// Ficha that loads IS data by reference when navigated to and shows it without editing.
    /// </summary>
    public class ConsultarTributacaoIsIMendesFichaViewModel : FichaBase<SaneamentoGradePeriodoDto, ConsultarTributacaoIsIMendesViewModel>
    {
        public ConsultarTributacaoIsIMendesFichaViewModel()
            : base("Visualizar tributação IS IMendes")
        {
            // Wraps Fechar in a command so the view can bind its close action.
            FecharCommand = new DelegateCommand(Fechar);
        }

        private void Fechar()
        {
            FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Once Dto is set, later parameter notifications neither call the service again nor
            // rebuild the form.
            if (!Dto.IsNull())
                return;

            // A value that is not a string becomes null through 'as' and is passed to the service
            // as null.
            var tributacaoIsReferencia = navigationParameters["TributacaoIsReferencia"] as string;

            var service = DadosSistema.GetService();
            // Blocks the calling thread on Result until the service task completes; a faulted task
            // surfaces here as an AggregateException.
            Dto = service.Canal<IIMendesModuleService, Task<SaneamentoGradePeriodoDto>>(a => a.ObterTributacaoIsIMendes(tributacaoIsReferencia)).Result;

            // Runs after Dto is assigned because CriarFormulario hands the current Dto to the
            // formulario constructor.
            if (Formulario.IsNull())
                CriarFormulario();

            // Nothing in this ficha is edited, so the confirmation on close is turned off.
            DisableConfirmOnClose();
        }

        /// <summary>
        /// Stays null until OnParametroInformado fills it, and serves as that method's guard.
        /// </summary>
        public SaneamentoGradePeriodoDto Dto { get; set; }

        protected override void CriarFormulario()
        {
            Formulario = new ConsultarTributacaoIsIMendesFormulario(Dto);
        }

        public ICommand FecharCommand { get; set; }
    }

    /// <summary>
    /// Same flow as the IS ficha, but reads the TributacaoIbsCbsReferencia parameter and calls
    /// ObterTributacaoIbsCbsIMendes.
    /// </summary>
    public class ConsultarTributacaoIbsCbsIMendesFichaViewModel : FichaBase<SaneamentoGradePeriodoDto, ConsultarTributacaoIbsCbsIMendesViewModel>
    {
        public ConsultarTributacaoIbsCbsIMendesFichaViewModel()
            : base("Visualizar tributação IBS/CBS IMendes")
        {
            FecharCommand = new DelegateCommand(Fechar);
        }

        private void Fechar()
        {
            FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Guard against reloading, as in the IS ficha.
            if (!Dto.IsNull())
                return;

            var tributacaoIbsCbsReferencia = navigationParameters["TributacaoIbsCbsReferencia"] as string;

            var service = DadosSistema.GetService();
            // Synchronous wait on the service task, as in the IS ficha.
            Dto = service.Canal<IIMendesModuleService, Task<SaneamentoGradePeriodoDto>>(a => a.ObterTributacaoIbsCbsIMendes(tributacaoIbsCbsReferencia)).Result;

            if (Formulario.IsNull())
                CriarFormulario();

            DisableConfirmOnClose();
        }

        public SaneamentoGradePeriodoDto Dto { get; set; }

        protected override void CriarFormulario()
        {
            Formulario = new ConsultarTributacaoIbsCbsIMendesFormulario(Dto);
        }

        public ICommand FecharCommand { get; set; }
    }

    /// <summary>
    /// Builds one tab whose view model wraps the Dto held by FormularioEntity after the base
    /// constructor has run.
    /// </summary>
    public class ConsultarTributacaoIsIMendesFormulario : FormularioEntity<SaneamentoGradePeriodoDto>
    {
        public ConsultarTributacaoIsIMendesFormulario(SaneamentoGradePeriodoDto saneamentoGradePeriodoDto)
            : base(saneamentoGradePeriodoDto)
        {
            AdicionarProjetarAbas(new ConsultarTributacaoIsIMendesAbaViewModel(new ConsultarTributacaoIsIMendesViewModel(Dto)));
        }
    }

    /// <summary>
    /// IBS/CBS counterpart that builds the single IBS/CBS tab over the same Dto.
    /// </summary>
    public class ConsultarTributacaoIbsCbsIMendesFormulario : FormularioEntity<SaneamentoGradePeriodoDto>
    {
        public ConsultarTributacaoIbsCbsIMendesFormulario(SaneamentoGradePeriodoDto saneamentoGradePeriodoDto)
            : base(saneamentoGradePeriodoDto)
        {
            AdicionarProjetarAbas(new ConsultarTributacaoIbsCbsIMendesAbaViewModel(new ConsultarTributacaoIbsCbsIMendesViewModel(Dto)));
        }
    }

    /// <summary>
    /// Display-only view model: ProjectedAsViewModel and AtualizarDto do nothing, Valido is always
    /// true and Pendencies is empty, so saving never changes the DTO.
    /// </summary>
    public class ConsultarTributacaoIsIMendesViewModel : ViewModelDtoBase<SaneamentoGradePeriodoDto>, IViewModelPrincipal
    {
        public ConsultarTributacaoIsIMendesViewModel() { }

        public ConsultarTributacaoIsIMendesViewModel(SaneamentoGradePeriodoDto dto)
            : base(dto) { }

        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
        }

        public override bool Valido =>
            true;

        public override string[] Pendencies =>
            new string[0];

        /// <summary>
        /// Returns an empty title; the title for the list and the title for the ficha are both
        /// empty.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        /// <summary>
        /// Each call returns a new formulario over the same Dto instance this view model holds.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new ConsultarTributacaoIsIMendesFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Same display-only behaviour as the IS view model, but its formulario is the IBS/CBS one.
    /// </summary>
    public class ConsultarTributacaoIbsCbsIMendesViewModel : ViewModelDtoBase<SaneamentoGradePeriodoDto>, IViewModelPrincipal
    {
        public ConsultarTributacaoIbsCbsIMendesViewModel() { }

        public ConsultarTributacaoIbsCbsIMendesViewModel(SaneamentoGradePeriodoDto dto)
            : base(dto) { }

        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
        }

        public override bool Valido =>
            true;

        public override string[] Pendencies =>
            new string[0];

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new ConsultarTributacaoIbsCbsIMendesFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Same display-only pattern applied to SaneamentoGradeGrupoDto for federal tax data.
    /// </summary>
    public class ConsultarTributacaoFederalIMendesViewModel : ViewModelDtoBase<SaneamentoGradeGrupoDto>, IViewModelPrincipal
    {
        public ConsultarTributacaoFederalIMendesViewModel() { }

        public ConsultarTributacaoFederalIMendesViewModel(SaneamentoGradeGrupoDto dto)
            : base(dto) { }

        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
        }

        public override bool Valido =>
            true;

        public override string[] Pendencies =>
            new string[0];

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new ConsultarTributacaoFederalIMendesFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds one federal tax tab around a view model that wraps the Dto kept by FormularioEntity.
    /// </summary>
    public class ConsultarTributacaoFederalIMendesFormulario : FormularioEntity<SaneamentoGradeGrupoDto>
    {
        public ConsultarTributacaoFederalIMendesFormulario(SaneamentoGradeGrupoDto tributacaoFederalIMendesDto)
            : base(tributacaoFederalIMendesDto)
        {
            AdicionarProjetarAbas(new ConsultarTributacaoFederalIMendesAbaViewModel(new ConsultarTributacaoFederalIMendesViewModel(Dto)));
        }
    }
}
