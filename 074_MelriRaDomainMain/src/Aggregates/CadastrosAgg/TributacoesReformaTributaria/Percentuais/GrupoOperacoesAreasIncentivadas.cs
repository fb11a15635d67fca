/*
 * Holds three values: a TipoAplicacaoAliquotaZonaFranca, a NumeroProcessoSuframa string and a
 * PercentualEfetivoSemReducao decimal. You can fill an instance in one step with the
 * three-argument constructor, or in several steps by calling Criar and then chaining the Com
 * methods, each of which changes the same object and returns it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
  public class GrupoOperacoesAreasIncentivadas
  {
    #region Constructors

    /// <summary>
    /// The string starts as null, the decimal as zero and the enum at its default value until
    /// something sets them.
    /// </summary>
    public GrupoOperacoesAreasIncentivadas()
    {
    }

    public GrupoOperacoesAreasIncentivadas(TipoAplicacaoAliquotaZonaFranca tipoAplicacaoAliquotaZonaFranca,
                                           string numeroProcessoSuframa, decimal percentualEfetivoSemReducao)
    {
      // Each argument is stored as given, with no checks on the range or on null.
      TipoAplicacaoAliquotaZonaFranca = tipoAplicacaoAliquotaZonaFranca;
      NumeroProcessoSuframa = numeroProcessoSuframa;
      PercentualEfetivoSemReducao = percentualEfetivoSemReducao;
    }

    #endregion

    #region mapped properties

    public virtual TipoAplicacaoAliquotaZonaFranca TipoAplicacaoAliquotaZonaFranca { get; protected set; }
    public virtual string NumeroProcessoSuframa { get; protected set; }
    public virtual decimal PercentualEfetivoSemReducao { get; protected set; }

    #endregion

    #region public methods

    /// <summary>
    /// Starts a fluent chain from an empty instance. For example,
    /// Criar().ComNumeroProcessoSuframa(n).ComPercentualEfetivoSemReducao(p) gives one object with
    /// both values set.
    /// </summary>
    public static GrupoOperacoesAreasIncentivadas Criar()
    {
      return new GrupoOperacoesAreasIncentivadas();
    }
    /// <summary>
    /// Overwrites the value and returns this, so every later call in the chain works on the same
    /// instance.
    /// </summary>
    public virtual GrupoOperacoesAreasIncentivadas ComTipoAplicacaoAliquotaZonaFranca(TipoAplicacaoAliquotaZonaFranca tipoAplicacaoAliquotaZonaFranca)
    {
      this.TipoAplicacaoAliquotaZonaFranca = tipoAplicacaoAliquotaZonaFranca;
      return this;
    }
    public virtual GrupoOperacoesAreasIncentivadas ComNumeroProcessoSuframa(string numeroProcessoSuframa)
    {
      this.NumeroProcessoSuframa = numeroProcessoSuframa;
      return this;
    }
    public virtual GrupoOperacoesAreasIncentivadas ComPercentualEfetivoSemReducao(decimal percentualEfetivoSemReducao)
    {
      this.PercentualEfetivoSemReducao = percentualEfetivoSemReducao;
      return this;
    }
    #endregion
  }
}
