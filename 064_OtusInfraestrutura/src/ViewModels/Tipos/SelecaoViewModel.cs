/*
 * Lookup fields that point at another record. SelecaoViewModelBase keeps the chosen record's key
 * in Referencia and its display text in DescricaoReferencia, and exposes a command that clears
 * both. Each subclass builds an ISelecaoCommandParameter carrying the view name and a callback
 * that copies the picked item and its ToText into those properties. SelecaoViewModel<T> adds a
 * "Relatorio" flag, SelecaoComParametroViewModel<T> copies navigation parameters from the caller,
 * and SelecaoCSTPISCOFINSViewModel keeps the picked DTO instead of an Id.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Ecf.Cupom;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class SelecaoViewModelBase : TipoViewModelBase
    {
        #region Fields

        /// <summary>
        /// View name set once in the constructor and passed as the first argument to every
        /// SelecaoCommandParameter built by the subclasses.
        /// </summary>
        protected readonly string View;
        /// <summary>
        /// Decides whether RemoverCommand can run; the command's CanExecute lambda reads it each
        /// time it is queried, so later changes are seen.
        /// </summary>
        public bool PodeRemover { get; protected set; }

        #endregion Fields

        #region Construtor

        public SelecaoViewModelBase(SelecaoDto dto, string view, bool podeRemover = true)
            :base(dto)
        {
            PodeRemover = podeRemover;
            View = view;
            Referencia = dto.Referencia;
            // Blank or whitespace-only descriptions become null. The Dto properties turn that null
            // back into text through ToStringEmptyWhenNull.
            DescricaoReferencia = string.IsNullOrWhiteSpace(dto.DescricaoReferencia) ? null : dto.DescricaoReferencia;
            // The command is created after PodeRemover is set and calls the virtual Remover, so
            // the overrides in subclasses are what run.
            RemoverCommand = new DevExpress.Mvvm.DelegateCommand(Remover, () => PodeRemover);
        }

        #endregion Construtor

        /// <summary>
        /// Clears the reference to an empty string but the description to null, the same state the
        /// constructor gives a blank description. Overrides clear their own extra state and must
        /// call this.
        /// </summary>
        protected virtual void Remover()
        {
            Referencia = string.Empty;
            DescricaoReferencia = null;
        }

        #region Serializadora

        /// <summary>
        /// A plain auto-property with no change notification, unlike DescricaoReferencia, so
        /// bindings to it are not told when a selection or Remover changes it.
        /// </summary>
        public string Referencia { get; set; }
        public string DescricaoReferencia
        {
            get { return GetProperty(() => DescricaoReferencia); }
            set { SetProperty(() => DescricaoReferencia, value); }
        }

        #endregion Serializadora

        /// <summary>
        /// Set by each subclass constructor and null before that.
        /// </summary>
        public ISelecaoCommandParameter SelecaoCommandParameter { get; protected set; }
        public System.Windows.Input.ICommand RemoverCommand { get; set; }
    }

    /// <summary>
    /// Selects a CSTPISCOFINSDto and keeps the picked object itself; its selection callback fills
    /// DescricaoReferencia but not Referencia.
    /// </summary>
    public class SelecaoCSTPISCOFINSViewModel : SelecaoViewModelBase
    {
        #region Construtor

        public SelecaoCSTPISCOFINSViewModel(SelecaoDto dto, string view)
            :base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
            // Starts with a CSTPISCOFINSDtoNull instance rather than null, and Remover restores
            // the same kind of instance, so the property is not null before a selection or after
            // removal.
            CSTPISCOFINSDto = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS.CSTPISCOFINSDtoNull();
        }

        #endregion Construtor

        /// <summary>
        /// Runs the base clearing first, then resets the DTO; skipping base.Remover would leave the
        /// old reference and description in place.
        /// </summary>
        protected override void Remover()
        {
            base.Remover();
            CSTPISCOFINSDto = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS.CSTPISCOFINSDtoNull();
        }

        public ISelecaoCommandParameter SelecaoCommand()
        {
            // The callback stores the picked DTO and shows its ToText as the description.
            return new SelecaoCommandParameter<MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS.CSTPISCOFINSDto>(View, selecionarValorSelecaoAction =>
            {
                CSTPISCOFINSDto = selecionarValorSelecaoAction;
                DescricaoReferencia = selecionarValorSelecaoAction.ToText;
            }, true);
        }

        public MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS.CSTPISCOFINSDto CSTPISCOFINSDto { get; protected set; }
    }

    /// <summary>
    /// Generic lookup for any EntityBaseDto type T; a selection writes the picked entity's Id into
    /// Referencia and its ToText into DescricaoReferencia.
    /// </summary>
    public class SelecaoViewModel<T> : SelecaoViewModelBase
        where T : EntityBaseDto
    {
        #region Construtor

        public SelecaoViewModel(SelecaoDto dto, string view, bool podeRemover = true)
            :base(dto, view, podeRemover)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #endregion Construtor

        #region Conversões

        public SelecaoDto Dto
        {
            get
            {
                // Rebuilt on every read from the current title, reference and description.
                return new SelecaoDto
                {
                    Titulo = this.Titulo,
                    Referencia = this.Referencia,
                    DescricaoReferencia = this.DescricaoReferencia.ToStringEmptyWhenNull()
                };
            }
        }

        #endregion Conversões

        public ISelecaoCommandParameter SelecaoCommand()
        {
            // Each call builds a new parameter object. The collection initializer adds a
            // "Relatorio" entry set to true to whatever Parametros already holds.
            return new SelecaoCommandParameter<T>(View, selecionarValorSelecaoAction =>
            {
                Referencia = selecionarValorSelecaoAction.Id;
                DescricaoReferencia = selecionarValorSelecaoAction.ToText;
            }, true) { Parametros = { { "Relatorio", true } } };
        }
    }

    /// <summary>
    /// Generic lookup like SelecaoViewModel&lt;T&gt;, except that the caller's navigation
    /// parameters are copied into the selection command parameter instead of a fixed "Relatorio"
    /// flag.
    /// </summary>
    public class SelecaoComParametroViewModel<T> : SelecaoViewModelBase
        where T : EntityBaseDto
    {
        #region Construtor

        /// <summary>
        /// The constructor's parametros argument goes into the selection command parameter, not
        /// into this collection.
        /// </summary>
        public NavigationParameters Parametros { get; } = new NavigationParameters();

        /// <summary>
        /// parametros defaults to null, in which case the command parameter gets no extra entries.
        /// </summary>
        public SelecaoComParametroViewModel(SelecaoDto dto, string view, NavigationParameters parametros = null, bool podeRemover = true)
            : base(dto, view, podeRemover)
        {
            SelecaoCommandParameter = SelecaoCommand(parametros);
        }

        #endregion Construtor

        #region Conversões

        public SelecaoDto Dto
        {
            get
            {
                return new SelecaoDto
                {
                    Titulo = this.Titulo,
                    Referencia = this.Referencia,
                    DescricaoReferencia = this.DescricaoReferencia.ToStringEmptyWhenNull()
                };
            }
        }

        #endregion Conversões

        /// <summary>
        /// Criando Comando Seleção
        /// </summary>
        /// <param name="parametros">Adicionando Parametros</param>
        /// <returns>ISelecaoCommandParameter</returns>
        public ISelecaoCommandParameter SelecaoCommand(NavigationParameters parametros)
        {
            // Unlike SelecaoViewModel<T>, no "Relatorio" entry is added here; only the supplied
            // parameters are added.
            var selecaoCommandParameter = new SelecaoCommandParameter<T>(View, selecionarValorSelecaoAction =>
            {
                Referencia = selecionarValorSelecaoAction.Id;
                DescricaoReferencia = selecionarValorSelecaoAction.ToText;
            }, true);

            // Verificar se Parametro é Nulo
            if (parametros.IsNotNull())
            {
                // Every key and value is copied, in enumeration order, through AdicionarParametro.
                foreach (var parametro in parametros)
                {
                    // Atribui Parametros recebidos no parametro da navegação
                    selecaoCommandParameter.AdicionarParametro(parametro.Key, parametro.Value);
                }
            }
            // Returned with the copied parameters already added, so the constructor stores a fully
            // prepared object.
            return selecaoCommandParameter;
        }
    }
}
