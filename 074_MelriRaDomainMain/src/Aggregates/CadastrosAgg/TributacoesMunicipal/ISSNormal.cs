/*
 * Computes the normal municipal service tax for one item. The item's base value is scaled by
 * PercentualBaseCalculo to get the taxable base, and CalculoService then applies Percentual to it,
 * truncating or rounding according to TruncarValorImposto. Every value is recomputed on each read
 * from the attached Item.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public class ISSNormal : ISS, IISSNormal, IGrupoIssQn
    {
        #region Construtores

        /* Propriedades Internas de Uso do Framework e/ou Construtores */

        public ISSNormal()
        {
            // Evaluated once, at construction, from the VendaSemImposto value the base holds then,
            // so a later change to VendaSemImposto does not update this flag.
            this.ThrowExceptionIfItemIsNull = !this.VendaSemImposto;
        }

        #endregion

        #region Metodos

        /* Metodos */

        public override string ToString()
        {
            // Type name followed by Percentual in the "N" number format, so 5 gives
            // "ISSNormal5.00" under an invariant culture.
            return string.Format("{0}{1:N}", this.GetType().Name, this.Percentual);
        }

        #endregion
        
        #region Propriedades

        /* Propriedades Computadas que nao são gravadas no Banco de Dados */

        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal ValorBaseCalculo
        {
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
                // With no company on the item there is no tax, so this returns zero before any
                // base is computed.
                if (this.Item?.Empresa == null || HelperObject.IsNull(this.Item.Empresa))
                    return decimal.Zero;

                if (this.TruncarValorImposto)
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);
                else
                    return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(ValorBaseCalculo, Percentual);
            }
        }
        /// <summary>
        /// Complement of the base percentage, so PercentualBaseCalculo 80 gives 20.
        /// ValorReducaoBaseCalculo uses this to get the excluded part of the value.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get { return 100 - this.PercentualBaseCalculo; } }
        #endregion
    }
}
