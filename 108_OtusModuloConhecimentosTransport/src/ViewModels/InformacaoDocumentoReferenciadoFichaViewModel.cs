/*
 * Holds the edit screen for a referenced document: the ficha, its single tab, its form and the
 * view model that carries Numero, Serie, Subserie, DataEmissao and Valor. OnParametroInformado
 * stores the caller's callback from the navigation parameters. The form wraps the DTO in one tab
 * built around InformacaoDocumentoReferenciadoViewModel, whose CriarFormulario builds that same
 * form again from its own Dto. On save, Persistir turns the form into a DTO on a task and hands
 * the result to the stored callback rather than writing it anywhere itself.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Attributes;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Prism.Regions;
using System.Windows.Markup;

//ViewModelCreate.Ancestral

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    #region Tela Principal
    /// <summary>
    /// Ficha do Cadastro de Documento referenciado
    /// </summary>
    public class InformacaoDocumentoReferenciadoFichaViewModel : FichaBasePersistir<DocumentoReferenciadoDto, InformacaoDocumentoReferenciadoViewModel>
    {
        //Default: Propriedades
        private SelecaoNavigateParameterCallBack<DocumentoReferenciadoDto> _commandParameter;

        #region FichaViewModelCreatePersonalizado

        #endregion

        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoDocumentoReferenciadoFichaViewModel"/> class
        /// </summary>
        public InformacaoDocumentoReferenciadoFichaViewModel() : base("Inclusão: ")
        {
            //FichaViewModelCreate.Construtor
        }

        #region Metodos Sobrescritos
        /// <summary>
        /// The result reaches the caller in two ways: as the task's result and through the callback
        /// stored by OnParametroInformado, so that method must already have run for the callback to
        /// fire.
        /// </summary>
        protected override Task<DocumentoReferenciadoDto> Persistir(IFormularioEntity formulario)
        {
            // The conversion runs inside a task started by Task.Factory.StartNew, so the caller
            // gets a Task it can await.
            return Task.Factory.StartNew(delegate
            {
                // Reads this.Formulario, not the formulario argument; the cast throws
                // InvalidCastException if the form is of any other type.
                var dto = ((InformacaoDocumentoReferenciadoFormularioViewModel)this.Formulario).ToDto<DocumentoReferenciadoDto>();
                // When no callback parameter was received, the null-conditional skips the call and
                // the DTO is still returned; otherwise the callback is handed to
                // ThreadPrincipal.Executar instead of running directly inside the task.
                ThreadPrincipal.Executar(delegate { this._commandParameter?.CallBack.Invoke(dto); });
                return dto;
            });
        }

        /// <summary>
        /// The base handler runs first, then the callback is read from the same parameters.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The key is the Type.Name of the closed generic, which for a generic type is
            // "SelecaoNavigateParameterCallBack`1" with no type argument; an entry stored under
            // that key for another DTO type fails the as cast and leaves the field null.
            this._commandParameter = navigationParameters[typeof(SelecaoNavigateParameterCallBack<DocumentoReferenciadoDto>).Name] as SelecaoNavigateParameterCallBack<DocumentoReferenciadoDto>;
        }
        #endregion
    }
    #endregion

    #region Tela Aba Principal 
    /// <summary>
    /// Aba principal da ficha Documento referenciado
    /// </summary>
    public class InformacaoDocumentoReferenciadoAbaViewModel : AbaPrincipalViewModelBase
    {
        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoDocumentoReferenciadoAbaViewModel"/> class
        /// </summary>
        public InformacaoDocumentoReferenciadoAbaViewModel(IViewModelPrincipal viewModel) : base("Documento", "Dados documento referenciado", viewModel)
        {
            //AbaPrincipalCreate.Construtor
        }
    }
    #endregion

    #region Tela Formulario
    /// <summary>
    /// Formulario do cadastro de Documento referenciado
    /// </summary>
    public class InformacaoDocumentoReferenciadoFormularioViewModel : FormularioEditavel<DocumentoReferenciadoDto>
    {
        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoDocumentoReferenciadoFormularioViewModel"/> class
        /// </summary>
        public InformacaoDocumentoReferenciadoFormularioViewModel(DocumentoReferenciadoDto dto) : base(dto)
        {
            //FormularioCreate.Construtor
            this.AdicionarProjetarAbas(new InformacaoDocumentoReferenciadoAbaViewModel(new InformacaoDocumentoReferenciadoViewModel(dto)));
        }
    }
    #endregion

    #region Tela Lista

    #endregion
    #region View Modelo do cadastro de Documento referenciado
    /// <summary>
    /// View modelo do cadastro de Documento referenciado
    /// </summary>
    public class InformacaoDocumentoReferenciadoViewModel : ViewModelDtoBase<DocumentoReferenciadoDto>, IViewModelPrincipal
    {
        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoDocumentoReferenciadoViewModel"/> class
        /// </summary>
        public InformacaoDocumentoReferenciadoViewModel()
        {
            //ViewModelCreate.Construtor
        }

        /// <summary>
        /// Used by the form's tab, so the view model starts out tied to the DTO being edited.
        /// </summary>
        public InformacaoDocumentoReferenciadoViewModel(DocumentoReferenciadoDto dto) : base(dto)
        {
            //ViewModelCreate.Construtor
        }

        #region ViewModelCreatePersonalizado

        #endregion

        /// <summary>
        /// With AllowEmptyStrings false, null, "" and whitespace-only values all fail validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo \'Número do documento\' é obrigatório.")]
        public string Numero
        {
            // Values are kept by the base class and reached through property expressions.
            get => GetProperty(() => Numero);
            // The explicit cast makes the lambda an Expression<Func<string>> rather than a
            // delegate, which is the form SetProperty takes here.
            set => SetProperty<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => (Numero)), value);
        }

        /// <summary>
        /// Serie and Subserie carry no validation attribute, so they may stay null; AtualizarDto
        /// passes them through ToStringEmptyWhenNull before storing them.
        /// </summary>
        public string Serie
        {
            get => GetProperty(() => Serie);
            set => SetProperty<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => (Serie)), value);
        }

        public string Subserie
        {
            get => GetProperty(() => Subserie);
            set => SetProperty<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => (Subserie)), value);
        }

        /// <summary>
        /// ProjectedAsViewModel sets this to DateTime.Today, so a new record does not start at
        /// DateTime.MinValue, the DateTime default.
        /// </summary>
        [NaoPermitirDataMinima(ErrorMessage = "O campo \'Data de emissão\' é obrigatório.")]
        public DateTime DataEmissao
        {
            get => GetProperty(() => DataEmissao);
            set => SetProperty<DateTime>((System.Linq.Expressions.Expression<System.Func<DateTime>>)(() => (DataEmissao)), value);
        }

        /// <summary>
        /// An untouched Valor is the decimal default 0; the attribute's message reports the field
        /// as required.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo \'Valor\' é obrigatório.")]
        public decimal Valor
        {
            get => GetProperty(() => Valor);
            set => SetProperty<decimal>((System.Linq.Expressions.Expression<System.Func<decimal>>)(() => (Valor)), value);
        }

        /// <inheritdoc />
        public override void ProjectedAsViewModel()
        {
            //ViewModelCreate.ProjectedAsViewModel

            this.DataEmissao = DateTime.Today;
        }

        /// <summary>
        /// If dto is not a DocumentoReferenciadoDto, the method returns without changing it and
        /// without calling the base method.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            //ViewModelCreate.AtualizarDto
            if (!(dto is DocumentoReferenciadoDto documentoReferenciadoDto))
                return;
            // The three text fields go through ToStringEmptyWhenNull, while the date and value are
            // copied unchanged.
            documentoReferenciadoDto.Numero = this.Numero.ToStringEmptyWhenNull();
            documentoReferenciadoDto.Serie = this.Serie.ToStringEmptyWhenNull();
            documentoReferenciadoDto.Subserie = this.Subserie.ToStringEmptyWhenNull();
            documentoReferenciadoDto.DataEmissao = this.DataEmissao;
            documentoReferenciadoDto.Valor = this.Valor;

            // The base update runs only after the five fields are set, using the typed local from
            // the pattern match.
            base.AtualizarDto(ref documentoReferenciadoDto);
        }

        /// <inheritdoc />
        public string ToTituloLista() => "Documento referenciado";

        /// <inheritdoc />
        public string ToTituloFicha() => "Documentos referenciados";

        /// <inheritdoc />
        public IFormulario CriarFormulario() => new InformacaoDocumentoReferenciadoFormularioViewModel(this.Dto);
    }
    #endregion
}
