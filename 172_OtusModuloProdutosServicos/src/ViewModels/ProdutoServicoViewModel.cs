/*
 * Backs a product-or-service form, taking a ProdutoServicoEmpresaDto into bindable properties and
 * writing the edited values back into a DTO. ProjectedAsViewModel loads the DTO into the
 * properties. AtualizarDto copies the properties back into the DTO passed to it. The chosen
 * registration type drives the rest: changing it updates the DTO's type, raises
 * AlterouTipoCadastroEvent and rebuilds both unit-of-measure lists, which keep hour units only for
 * services. Selection parameters open lookup or add views, and their callbacks fill the
 * chart-of-accounts codes, the subgroup or a unit.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro;
using Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
  /// <summary>
  /// Acts as both a selectable row in a list (Selecionado) and the edit form for one product or
  /// service, and supplies the titles for the list and the form.
  /// </summary>
  public class ProdutoServicoViewModel : ViewModelAtivoBase<ProdutoServicoEmpresaDto>, IViewModelSelecao, IViewModelTitulo
  {
    private readonly Action<string> _validarIdentificadores;
    /// <summary>
    /// Static, so the one-argument constructor reuses whatever service the most recent full
    /// constructor stored here.
    /// </summary>
    private static ICestService _cestService;
    private readonly IWService _service;
    private static IIMendesClientService _iMendesClientService;

    public event EventHandler<TipoCadastro> AlterouTipoCadastroEvent;

    public ProdutoServicoViewModel() { }

    /// <summary>
    /// Uses defaults of no matrix company, a validator that does nothing and no IWService, plus the
    /// static services left by the last full construction.
    /// </summary>
    public ProdutoServicoViewModel(ProdutoServicoEmpresaDto dto)
      : this(dto, false, x => { }, _cestService, null, _iMendesClientService) { }

    public ProdutoServicoViewModel(ProdutoServicoEmpresaDto dto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService, IWService service, IIMendesClientService iMendesClientService)
      : base(dto)
    {
      _validarIdentificadores = validarIdentificadores;
      _cestService = cestService;
      _service = service;
      _iMendesClientService = iMendesClientService;
      EmpresaIsMatriz = empresaIsMatriz;
      // The unit parameters are built only once here, so every use of them shares the same
      // new-unit DTO and view model.
      RemoverSubGrupoCommand = new DelegateCommand(RemoverSubGrupo);
      RemoverPlanoContaContabilCommand = new DelegateCommand(RemoverPlanoContaContabil);
      RemoverPlanoContaContabilEntradaCommand = new DelegateCommand(RemoverPlanoContaContabilEntrada);
      UnidadeMedidaCommandParameter = CadastrarUnidadeMedida(false);
      UnidadeMedidaTributavelCommandParameter = CadastrarUnidadeMedida(true);
    }

    public bool Selecionado
    {
      get { return GetProperty(() => Selecionado); }
      set { SetProperty(() => Selecionado, value); }
    }

    /// <summary>
    /// Toggles the row's selection, so two calls bring it back to its first state.
    /// </summary>
    public void Selecionar()
    {
      Selecionado = !Selecionado;
    }

    public SelecaoCommandParameter<PlanoContaContabilDto> PlanoContaContabilCommandParameter
    {
      get
      {
        // Builds a new parameter on each get; picking an account copies only its Codigo into
        // CodigoContabil.
        return new SelecaoCommandParameter<PlanoContaContabilDto>(
          "PlanoContaContabilListaView",
          dto => CodigoContabil = dto.Codigo,
          true
          );
      }
    }

    public SelecaoCommandParameter<PlanoContaContabilDto> PlanoContaContabilEntradaCommandParameter
    {
      get
      {
        // Same lookup view as the main account, but the pick goes to CodigoContabilEntrada.
        return new SelecaoCommandParameter<PlanoContaContabilDto>(
          "PlanoContaContabilListaView",
          dto => CodigoContabilEntrada = dto.Codigo,
          true
          );
      }
    }

    public void RemoverPlanoContaContabil()
    {
      // Clears with an empty string, not null, so the form and AtualizarDto carry an empty code.
      CodigoContabil = string.Empty;
    }

    public void RemoverPlanoContaContabilEntrada()
    {
      CodigoContabilEntrada = string.Empty;
    }

    public bool EmpresaIsMatriz { get; }

    public SelecaoCommandParameter<UnidadeMedidaDto> UnidadeMedidaCommandParameter { get; protected set; }

    public SelecaoCommandParameter<UnidadeMedidaDto> UnidadeMedidaTributavelCommandParameter { get; protected set; }

    /// <summary>
    /// Builds the parameter that opens the add-unit form around a fresh, empty UnidadeMedidaDto,
    /// and routes the saved unit to the normal or the taxable selection according to the flag.
    /// </summary>
    private SelecaoCommandParameter<UnidadeMedidaDto> CadastrarUnidadeMedida(bool isUnidadeMedidaTributavel)
    {
      var unidadeMedidaDto = new UnidadeMedidaDto();
      var selecaoCommandParameter = new SelecaoCommandParameter<UnidadeMedidaDto>(
        "UnidadeMedidaFichaAdicionarView",
        unidadeMedida => SetarUnidadeMedida(unidadeMedida, isUnidadeMedidaTributavel),
        true);

      selecaoCommandParameter.AdicionarParametro("UnidadeMedidaViewModel", Activator.CreateInstance(typeof(UnidadeMedidaViewModel), unidadeMedidaDto) as IViewModelPrincipal);

      return selecaoCommandParameter;
    }

    private void SetarUnidadeMedida(UnidadeMedidaDto unidadeMedida, bool isUnidadeMedidaTributavel)
    {
      // Duplicates are checked by Sigla alone; a unit whose Sigla is new goes into both lists so
      // either combo can offer it.
      if (UnidadesMedida.All(x => x.Sigla != unidadeMedida.Sigla))
      {
        UnidadesMedida.Add(unidadeMedida);
        UnidadesMedidaTributavel.Add(unidadeMedida);
      }

      // Only the combo that started the add is repositioned; the other keeps its current
      // selection.
      if (isUnidadeMedidaTributavel)
      {
        PosicionarUnidadeMedidaTributavel(unidadeMedida);
        return;
      }

      PosicionarUnidadeMedida(unidadeMedida);
    }

    public SelecaoCommandParameter<SubGrupoDto> SubGrupoCommandParameter
    {
      get
      {
        // Each get builds a new parameter whose callback assigns the picked subgroup as a whole.
        return new SelecaoCommandParameter<SubGrupoDto>(
          "ProdutoServicoSubGrupoListaView",
          subGrupo => SubGrupo = subGrupo,
          true
          );
      }
    }

    public DelegateCommand RemoverSubGrupoCommand { get; set; }
    public TipoCadastroComboBoxViewModel TiposCadastro { get; protected set; }

    /// <summary>
    /// Setting a type writes it into the DTO and rebuilds the unit lists through
    /// TiposCadastroOnAlterouItemSelecionadoEvent, which SetProperty runs as its change callback.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "O campo 'Tipo' é obrigatório.")]
    public TipoCadastro TipoCadastro
    {
      get { return GetProperty(() => TipoCadastro); }
      set { SetProperty(() => TipoCadastro, value, TiposCadastroOnAlterouItemSelecionadoEvent); }
    }

    public string CodigoInterno
    {
      get { return GetProperty(() => CodigoInterno); }
      // Each change to the code is passed to the validator given at construction.
      set { SetProperty(() => CodigoInterno, value, () => _validarIdentificadores(CodigoInterno)); }
    }

    [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
    public string Descricao
    {
      get { return GetProperty(() => Descricao); }
      // Unlike most properties, the description is also written straight into the DTO on every
      // change, so ToTituloFicha can reflect it before AtualizarDto runs.
      set { SetProperty(() => Descricao, value, () => Dto.ProdutoServico.Descricao = Descricao); }
    }

    public ObservableCollection<UnidadeMedidaDto> UnidadesMedida
    {
      get { return GetProperty(() => UnidadesMedida); }
      set { SetProperty(() => UnidadesMedida, value); }
    }

    public ObservableCollection<UnidadeMedidaDto> UnidadesMedidaTributavel
    {
      get { return GetProperty(() => UnidadesMedidaTributavel); }
      set { SetProperty(() => UnidadesMedidaTributavel, value); }
    }

    [Required(ErrorMessage = "O campo 'Unidade de medida' é obrigatório.")]
    public UnidadeMedidaDto UnidadeMedida
    {
      get { return GetProperty(() => UnidadeMedida); }
      set { SetProperty(() => UnidadeMedida, value); }
    }

    public UnidadeMedidaDto UnidadeMedidaTributavel
    {
      get { return GetProperty(() => UnidadeMedidaTributavel); }
      set { SetProperty(() => UnidadeMedidaTributavel, value); }
    }

    public decimal FatorUnidadeMedidaTributavel
    {
      get { return GetProperty(() => FatorUnidadeMedidaTributavel); }
      set { SetProperty(() => FatorUnidadeMedidaTributavel, value); }
    }

    public IndicadorProducaoPropriaTerceiroComboBoxViewModel IndicadorProducaoPropriaTerceiro { get; set; }
    public IndicadorArredondamentoTruncamentoComboBoxViewModel IndicadorArredondamentoTruncamento { get; set; }

    public string Caracteristica
    {
      get { return GetProperty(() => Caracteristica); }
      set { SetProperty(() => Caracteristica, value); }
    }

    public SubGrupoDto SubGrupo
    {
      get { return GetProperty(() => SubGrupo); }
      set { SetProperty(() => SubGrupo, value); }
    }

    public string CodigoContabil
    {
      get { return GetProperty(() => CodigoContabil); }
      set { SetProperty(() => CodigoContabil, value); }
    }

    public string CodigoContabilEntrada
    {
      get { return GetProperty(() => CodigoContabilEntrada); }
      set { SetProperty(() => CodigoContabilEntrada, value); }
    }

    public string Observacao
    {
      get { return GetProperty(() => Observacao); }
      set { SetProperty(() => Observacao, value); }
    }

    public int DiasPrimeiroContatoPosVenda
    {
      get { return GetProperty(() => DiasPrimeiroContatoPosVenda); }
      set { SetProperty(() => DiasPrimeiroContatoPosVenda, value); }
    }

    public decimal PercentualCashback
    {
      get { return GetProperty(() => PercentualCashback); }
      set { SetProperty(() => PercentualCashback, value); }
    }

    public bool Vendavel
    {
      get { return GetProperty(() => Vendavel); }
      set { SetProperty(() => Vendavel, value); }
    }

    public bool DisponivelApp
    {
      get { return GetProperty(() => DisponivelApp); }
      set { SetProperty(() => DisponivelApp, value); }
    }

    private void RemoverSubGrupo()
    {
      // Uses the SubGrupoDtoNull null object instead of null, so AtualizarDto writes that object
      // into the DTO.
      SubGrupo = new SubGrupoDtoNull();
    }

    public string Link
    {
      get { return GetProperty(() => Link); }
      set { SetProperty(() => Link, value); }
    }

    /// <summary>
    /// The order matters here. TiposCadastro must exist before TipoCadastro reads its selected
    /// item, and setting TipoCadastro runs the type-change callback. The unit lists are then filled
    /// for that type before the two units are looked up in them.
    /// </summary>
    public override void ProjectedAsViewModel()
    {
      Ativo = Dto.ProdutoServico.Ativo;

      TiposCadastro = new TipoCadastroComboBoxViewModel(Dto, EmpresaIsMatriz, _validarIdentificadores, _cestService, _service);
      // Setting this already raises AlterouTipoCadastroEvent and fills the unit lists, before the
      // rest of the DTO is read.
      TipoCadastro = TiposCadastro.ItemSelecionado;
      CodigoInterno = Dto.ProdutoServico.CodigoInterno;
      Descricao = Dto.ProdutoServico.Descricao;      
      // Fills the lists again for the type now set; the positioning calls below search these
      // collections.
      PreencherUnidadeMedida();
      PosicionarUnidadeMedida(Dto.ProdutoServico.UnidadeMedida);
      PosicionarUnidadeMedidaTributavel(Dto.ProdutoServico.UnidadeMedidaTributavel);
      FatorUnidadeMedidaTributavel = Dto.ProdutoServico.FatorUnidadeMedidaTributavel;
      IndicadorProducaoPropriaTerceiro = new IndicadorProducaoPropriaTerceiroComboBoxViewModel(Dto.ProdutoServico.IndicadorProducaoPropriaTerceiro);
      IndicadorArredondamentoTruncamento = new IndicadorArredondamentoTruncamentoComboBoxViewModel(Dto.ProdutoServico.IndicadorArredondamentoTruncamento);
      Caracteristica = Dto.ProdutoServico.Caracteristica;
      // Copies the DTO's subgroup reference as is; RemoverSubGrupo later replaces it with the
      // null-object DTO.
      SubGrupo = Dto.ProdutoServico.SubGrupo;
      CodigoContabil = Dto.ProdutoServico.CodigoContabil;
      CodigoContabilEntrada = Dto.ProdutoServico.CodigoContabilEntrada;
      Observacao = Dto.ProdutoServico.Observacao;
      DiasPrimeiroContatoPosVenda = Dto.ProdutoServico.DiasPrimeiroContatoPosVenda;
      PercentualCashback = Dto.ProdutoServico.PercentualCashback;
      Vendavel = Dto.Vendavel;
      Link = Dto.ProdutoServico.Link;
      DisponivelApp = Dto.DisponivelApp;
    }

    private void PreencherUnidadeMedida()
    {
      // Services keep every unit; products, or no type at all, drop the hour units. The two lists
      // are separate collections over the same DTO items, so adding to one does not add to the
      // other.
      UnidadesMedida = new ObservableCollection<UnidadeMedidaDto>(TipoCadastro.IsNotNull() && TipoCadastro is TipoServico ? Dto.UnidadesMedida : Dto.UnidadesMedida.Where(x => !x.IsHora));
      UnidadesMedidaTributavel = new ObservableCollection<UnidadeMedidaDto>(TipoCadastro.IsNotNull() && TipoCadastro is TipoServico ? Dto.UnidadesMedida : Dto.UnidadesMedida.Where(x => !x.IsHora));
    }

    private void PosicionarUnidadeMedida(EntityBaseDto unidadeMedidaDto)
    {
      // A missing unit (the UnidadeMedidaDtoNull object) defaults to the entry with Sigla "UN".
      // Otherwise the match is by Id, and the result is null when neither is found in the list.
      UnidadeMedida = unidadeMedidaDto.Is<UnidadeMedidaDtoNull>() ? UnidadesMedida.FirstOrDefault(x => x.Sigla.Equals("UN")) : UnidadesMedida.FirstOrDefault(x => x.Id.Equals(unidadeMedidaDto.Id));
    }

    private void PosicionarUnidadeMedidaTributavel(EntityBaseDto unidadeMedidaDto)
    {
      // Same rule as PosicionarUnidadeMedida, but it searches the taxable list.
      UnidadeMedidaTributavel = unidadeMedidaDto.Is<UnidadeMedidaDtoNull>() ? UnidadesMedidaTributavel.FirstOrDefault(x => x.Sigla.Equals("UN")) : UnidadesMedidaTributavel.FirstOrDefault(x => x.Id.Equals(unidadeMedidaDto.Id));
    }

    private void TiposCadastroOnAlterouItemSelecionadoEvent()
    {
      // A null selection changes nothing, so the DTO keeps its last type.
      if (TipoCadastro == null)
        return;

      Dto.ProdutoServico.Tipo = TipoCadastro.Tipo;
      OnAlterouTipoCadastroEvent(TipoCadastro);
      // Re-raises the current Ativo value so listeners can react to it again under the new type.
      OnAtivouEvent(Ativo);
      // Replaces both collections, so hour units appear or vanish as the type moves between
      // service and product.
      PreencherUnidadeMedida();
    }

    public bool PodeAlterarCodigoInterno
    {
      get
      {
        // Any one condition is enough: a service, an unsaved DTO, stock that can still get an
        // initial entry, or a server configuration that does not block changes to the internal
        // code.
        return TipoCadastro is TipoServico || Dto.IsTransient() || Dto.ProdutoEmpresa.Estoque.PodeAdicionarEstoqueInicial || !DadosSistema.ConfiguracaoServidorDto.Revenda.BloquearAlteracaoCodigoInterno;
      }
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      // Any DTO that is not a ProdutoServicoEmpresaDto is left untouched, and the base update is
      // skipped too.
      var produtoServicoDto = dto as ProdutoServicoEmpresaDto;

      if (produtoServicoDto == null)
        return;

      // An empty ProdutoServico (the null object) is replaced by a new ProdutoServicoDto so the
      // assignments below have a real object to write into.
      produtoServicoDto.ProdutoServico = produtoServicoDto.ProdutoServico.Is<ProdutoServicoDtoNull>() ? new ProdutoServicoDto() : produtoServicoDto.ProdutoServico;
      produtoServicoDto.ProdutoServico.Ativo = Ativo;
      produtoServicoDto.ProdutoServico.CodigoInterno = CodigoInterno;
      produtoServicoDto.ProdutoServico.Descricao = Descricao;
      produtoServicoDto.ProdutoServico.UnidadeMedida = UnidadeMedida;
      // An unset taxable unit falls back to the main unit. For example, with UnidadeMedida "UN"
      // and no taxable unit chosen, both fields are saved as "UN".
      produtoServicoDto.ProdutoServico.UnidadeMedidaTributavel = UnidadeMedidaTributavel.IsNull() || UnidadeMedidaTributavel.Is<UnidadeMedidaDtoNull>() ? UnidadeMedida : UnidadeMedidaTributavel;
      produtoServicoDto.ProdutoServico.FatorUnidadeMedidaTributavel = FatorUnidadeMedidaTributavel;
      // Both indicators come from their combo view models, which ProjectedAsViewModel must have
      // created first.
      produtoServicoDto.ProdutoServico.IndicadorArredondamentoTruncamento = IndicadorArredondamentoTruncamento.Dto();
      produtoServicoDto.ProdutoServico.IndicadorProducaoPropriaTerceiro = IndicadorProducaoPropriaTerceiro.Dto();
      produtoServicoDto.ProdutoServico.Caracteristica = Caracteristica;
      produtoServicoDto.ProdutoServico.SubGrupo = SubGrupo;
      produtoServicoDto.ProdutoServico.CodigoContabil = CodigoContabil;
      produtoServicoDto.ProdutoServico.CodigoContabilEntrada = CodigoContabilEntrada;
      produtoServicoDto.ProdutoServico.Observacao = Observacao;
      produtoServicoDto.ProdutoServico.DiasPrimeiroContatoPosVenda = DiasPrimeiroContatoPosVenda;
      produtoServicoDto.ProdutoServico.PercentualCashback = PercentualCashback;
      produtoServicoDto.ProdutoServico.Tipo = TipoCadastro.Tipo;
      produtoServicoDto.Vendavel = Vendavel;
      produtoServicoDto.ProdutoServico.Link = Link;
      produtoServicoDto.DisponivelApp = DisponivelApp;

      // Runs after the product fields are set, passing the same cast DTO on to the base update.
      base.AtualizarDto(ref produtoServicoDto);
    }

    /// <summary>
    /// Evaluated on each read, so it follows the current DadosSistema permission result for the two
    /// function types.
    /// </summary>
    public bool OutrasInformacoesVisivel =>
      DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));

    public string ToTituloLista()
    {
      return "Produtos e Serviços";
    }

    public string ToTituloFicha()
    {
      // A saved record shows "code-description", for example "123-Parafuso". An unsaved one shows
      // its description, or the generic title when the description is null or empty.
      return !Dto.IsTransient()
        ? Dto.ProdutoServico.CodigoInterno + "-" + Dto.ProdutoServico.Descricao
        : !string.IsNullOrEmpty(Dto.ProdutoServico.Descricao) ? Dto.ProdutoServico.Descricao : "Produtos e serviços";
    }

    public override void Dispose()
    {
      // The child combo view models are disposed here. The unit lists are cleared and set to null
      // before the base cleanup.
      IndicadorArredondamentoTruncamento?.Dispose();
      IndicadorProducaoPropriaTerceiro?.Dispose();
      TiposCadastro?.Dispose();
      UnidadesMedida?.Clear();
      UnidadesMedidaTributavel?.Clear();
      UnidadesMedida = null;
      UnidadesMedidaTributavel = null;
      base.Dispose();
    }

    protected virtual void OnAlterouTipoCadastroEvent(TipoCadastro e)
    {
      // Raised with the new type from TiposCadastroOnAlterouItemSelecionadoEvent, and so also
      // during ProjectedAsViewModel.
      AlterouTipoCadastroEvent?.Invoke(this, e);
    }

    public ICommand RemoverPlanoContaContabilCommand { get; set; }
    public ICommand RemoverPlanoContaContabilEntradaCommand { get; set; }

  }
}
