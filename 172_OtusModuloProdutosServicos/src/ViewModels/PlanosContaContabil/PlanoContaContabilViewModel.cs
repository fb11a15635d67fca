/*
 * Binds a PlanoContaContabilDto to editable properties. ProjectedAsViewModel copies the Dto fields
 * in and fills two selection lists: CodigosNatureza from CodigosNaturezaPlanoContaContabil.Dados,
 * and Indicadores from the Analitico and Sintetico types. Each list is positioned on the code
 * stored in the Dto. AtualizarDto writes the properties and the two selected codes back before
 * calling the base class. Through IViewModelPrincipal, the hosting infrastructure uses
 * CriarFormulario and the two title methods.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.CodigosNaturezaPlanoContaContabil;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanoContaContabilViewModel : ViewModelAtivoBase<PlanoContaContabilDto>, IViewModelPrincipal
  {
    public PlanoContaContabilViewModel()
    {
    }

    public PlanoContaContabilViewModel(PlanoContaContabilDto dto)
      : base(dto)
    {
    }

    /// <summary>
    /// Both lists start empty and are filled by ProjectedAsViewModel. AtualizarDto reads their
    /// selected items, so projection must run first.
    /// </summary>
    public Lista<CodigoNatureza> CodigosNatureza { get; set; } = new Lista<CodigoNatureza>();
    public Lista<IndicadorPlanoContaContabil> Indicadores { get; set; } = new Lista<IndicadorPlanoContaContabil>();

    /// <summary>
    /// Required with AllowEmptyStrings false rejects a null, empty or whitespace-only Codigo; the
    /// other string properties carry no validation.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código' é obrigatório.")]
    public string Codigo
    {
      get { return GetProperty(() => Codigo); }
      set { SetProperty(() => Codigo, value); }
    }

    public string Descricao
    {
      get { return GetProperty(() => Descricao); }
      set { SetProperty(() => Descricao, value); }
    }

    public int Nivel
    {
      get { return GetProperty(() => Nivel); }
      set { SetProperty(() => Nivel, value); }
    }

    public string CodigoPlanoContaReferenciado
    {
      get { return GetProperty(() => CodigoPlanoContaReferenciado); }
      set { SetProperty(() => CodigoPlanoContaReferenciado, value); }
    }

    public string Cnpj
    {
      get { return GetProperty(() => Cnpj); }
      set { SetProperty(() => Cnpj, value); }
    }

    public override void ProjectedAsViewModel()
    {
      Ativo = Dto.Ativo;
      Codigo = Dto.Codigo;
      Descricao = Dto.Descricao;
      Nivel = Dto.Nivel;
      CodigoPlanoContaReferenciado = Dto.CodigoPlanoContaReferenciado;
      Cnpj = Dto.Cnpj;

      // Each list is positioned on the item whose Codigo equals the code saved in the Dto, so the
      // screen opens on the stored choice.
      CodigosNatureza.Adicionar(CodigosNaturezaPlanoContaContabil.Dados);
      CodigosNatureza.Posicionar(x => x.Codigo == Dto.CodigoNatureza);

      // The only indicator choices are the fixed codes "A" and "S"; the match uses Equals on each
      // item's Codigo.
      Indicadores.Adicionar(new Analitico(), new Sintetico());
      Indicadores.Posicionar(x => x.Codigo.Equals(Dto.Indicador));
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      var planoContaContabilDto = dto as PlanoContaContabilDto;
      // Any other Dto type is ignored and nothing is written.
      if (planoContaContabilDto.IsNull()) return;

      planoContaContabilDto.Ativo = Ativo;
      planoContaContabilDto.Codigo = Codigo;
      planoContaContabilDto.Descricao = Descricao;
      planoContaContabilDto.Nivel = Nivel;
      planoContaContabilDto.CodigoPlanoContaReferenciado = CodigoPlanoContaReferenciado;
      planoContaContabilDto.Cnpj = Cnpj;
      // Only the selected item's Codigo is stored in the Dto, not the item itself.
      planoContaContabilDto.CodigoNatureza = CodigosNatureza.ItemSelecionado.Codigo;
      planoContaContabilDto.Indicador = Indicadores.ItemSelecionado.Codigo;

      base.AtualizarDto(ref planoContaContabilDto);
    }

    #region Metodos publicos

    public IFormulario CriarFormulario()
    {
      return new PlanoContaContabilFormulario(Dto);
    }

    public string ToTituloLista()
    {
      return "Planos de conta contábeis";
    }

    public string ToTituloFicha()
    {
      return "Plano de conta contábil";
    }

    /// <summary>
    /// Disposes both selection lists before the base class.
    /// </summary>
    public override void Dispose()
    {
      CodigosNatureza.Dispose();
      Indicadores.Dispose();
      base.Dispose();
    }

    #endregion
  }

  #region Indicadores

  /// <summary>
  /// A code and description pair; its two subclasses fix the values offered for the Dto's Indicador
  /// field.
  /// </summary>
  public class IndicadorPlanoContaContabil
  {
    public IndicadorPlanoContaContabil(string codigo, string descricao)
    {
      Codigo = codigo;
      Descricao = descricao;
    }

    public string Codigo { get; set; }

    public string Descricao { get; set; }
  }

  public class Analitico : IndicadorPlanoContaContabil
  {
    public Analitico()
      : base("A", "Analítico")
    {
    }
  }

  public class Sintetico : IndicadorPlanoContaContabil
  {
    public Sintetico()
      : base("S", "Sintético")
    {
    }
  }

  #endregion
}
