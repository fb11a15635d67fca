/*
 * Computes withheld municipal service tax for one item with the same base and rate arithmetic as
 * ISSNormal. Percentual and PercentualBaseCalculo have public setters, so callers can assign them
 * directly.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public class ISSRetido : ISS, IISSRetido, IISSNormal
    {
        #region Construtores

        /* Propriedades Internas de Uso do Framework e/ou Construtores */

        public ISSRetido() { this.ThrowExceptionIfItemIsNull = !this.VendaSemImposto; }

        #endregion
        
        #region Propriedades

        /* Propriedades Computadas que nao são gravadas no Banco de Dados */

        public virtual decimal Percentual { get; set; }
        public virtual decimal PercentualBaseCalculo { get; set; }
        public virtual decimal ValorIniciarRetencaoIss { get; protected set; }
        /// <summary>
        /// A base percentage of 60 leaves 40 as the reduction.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get { return 100 - this.PercentualBaseCalculo; } }
        public virtual decimal ValorBaseCalculo
        {
            // With no Item, the value passed in is zero.
            get { return CalculoService.CalcularBaseCalculoImposto(this.Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, this.PercentualBaseCalculo); }
        }
        public virtual decimal ValorReducaoBaseCalculo
        {
            get { return CalculoService.CalcularBaseCalculoImposto(this.Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, this.PercentualReducaoBaseCalculo); }
        }
        public virtual decimal ValorIss
        {
            get
            {
                // Unlike ISSNormal there is no company check, so the tax is computed whenever it
                // is read. TruncarValorImposto chooses truncation over the rounding variant.
                if (TruncarValorImposto)
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);
                else
                    return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(ValorBaseCalculo, Percentual);
            }
        }
        #endregion
    }
}
