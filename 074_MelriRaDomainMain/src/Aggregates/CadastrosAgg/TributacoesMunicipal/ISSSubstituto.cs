/*
 * Computes an ISS substitute tax entry from the item it is attached to instead of storing amounts.
 * ValorBaseCalculo and ValorReducaoBaseCalculo both start from Item.ValorParaCalculoBaseImposto.
 * They apply PercentualBaseCalculo or its complement to 100 through CalculoService. ValorIss then
 * feeds the computed base and Percentual into one of two CalculoService methods, chosen by the
 * inherited TruncarValorImposto flag. Every value is recomputed on each read, so changes to the
 * item or the percentages show up at once.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal {
    /// <summary>
    /// MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.ISSSubstituto
    /// </summary>
    public class ISSSubstituto : ISS, IGrupoIssQn, IISSSubstituto, IISSNormal {

        #region Constructors
        public ISSSubstituto() {
        }
        #endregion

        #region Instance Methods

        #region Overrides
        public override string ToString() {
            // Type name and N-formatted ValorIss are joined with no separator between them.
            // Reading it evaluates the whole base and tax chain.
            return string.Format("{0}{1:N}", this.GetType().Name, this.ValorIss);
        }
        #endregion
        #endregion

        #region Instance Properties

        #region IIssVisivel
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal ValorBaseCalculo {
            get {
                // With no item attached, the base becomes zero rather than throwing an exception.
                var valorTotal = this.Item == null ? decimal.Zero : this.Item.ValorParaCalculoBaseImposto;

                return CalculoService.CalcularBaseCalculoImposto(valorTotal, this.PercentualBaseCalculo);
            }
        }

        public virtual decimal ValorReducaoBaseCalculo {
            get {
                var valorTotal = this.Item == null ? decimal.Zero : this.Item.ValorParaCalculoBaseImposto;

                // Same item total as ValorBaseCalculo but with the complementary percentage. For
                // example, at 80 percent base the reduction uses 20 percent.
                return CalculoService.CalcularBaseCalculoImposto(valorTotal, this.PercentualReducaoBaseCalculo);
            }
        }
        public virtual decimal PercentualReducaoBaseCalculo { get { return (100 - this.PercentualBaseCalculo); } }
        public virtual decimal ValorIss {
            get {
                // The flag picks which CalculoService method turns base and rate into the tax
                // amount. Both receive the same inputs.
                if (this.TruncarValorImposto) {
                    return CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.Percentual);
                } else {
                    return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(this.ValorBaseCalculo, this.Percentual);
                }
            }
        }
        #endregion
        #endregion
    }
}
