using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    /// <summary>
    /// Classe PISCOFINSTributadoEntrada
    /// </summary>
    public class PISCOFINSTributadoEntrada : PISCOFINSEntrada, IPISCOFINSTributado
    {
        #region Propriedades Virtuais

        /// <summary>
        /// Percentual da base de cálculo do imposto
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }

            
        /// <summary>
        /// Percentual do imposto
        /// </summary>
        public virtual decimal Percentual { get; protected set; }

        /// <summary>
        /// Valor total (baseado na base do cálculo do imposto)
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // Item total plus the auxiliary item's freight; a missing item or freight counts
                // as zero, so a detached entity yields a zero base instead of throwing.
                decimal valorTotal = (this._item?.Total ?? 0.0M) +
                                     (this._item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0.0M);

                // ICMS is taken from the item's tributed percentage value; if the percentage is
                // not tributed, nothing is subtracted.
                if (this.AbaterIcmsBaseCalculoPisCofins)
                {
                    //O valor do icms deve ser subtraido da base
                    valorTotal = valorTotal -
                                 (this._item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? 0.0M);
                }

                //Abater Frete Base Calculo RFB (PIS COFINS)
                if (this.AbaterFreteBaseCalculoPisCofins ?? true)
                {
                    // A null flag is treated as true here, matching the default set on
                    // deserialization, so freight added above is removed again unless the flag is
                    // explicitly false.
                    valorTotal = valorTotal -
                                 (this._item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0.0M);
                }
             
                // The percentage of the base is applied only after both deductions, so it scales
                // the net amount rather than the gross one.
                var baseCalculo = CalculoService.CalcularBaseCalculoImposto(valorTotal, this.PercentualBaseCalculo);

                // Deductions can exceed the total; the base is clamped to zero so Valor never
                // turns negative.
                return baseCalculo >= 0.0M ? baseCalculo : 0.0M;
            }
        }

        /// <summary>
        /// Valor do imposto calculado com base no ValorBaseCalculo e no Percentual
        /// </summary>
        public virtual decimal Valor
        {
            get
            {
                // Recomputed on every read from the current item, so it tracks later changes to
                // total, freight or ICMS.
                return CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.Percentual);
            }
        }


        /// <summary>
        /// Abater os valores de ICMS na base de calculo do PISCOFINS
        /// </summary>
        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }


        /// <summary>
        /// Abater os valores de Frete na base de calculo do PISCOFINS
        /// </summary>
        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        #endregion

        #region Metodos OnDeserialized

        /// <summary>
        /// Runs after deserialization, where the constructor is skipped, so older data without the
        /// freight flag gets true.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void InitializeData(System.Runtime.Serialization.StreamingContext context)
        {
            // Keeps an explicit false; only a missing value becomes true.
            this.AbaterFreteBaseCalculoPisCofins = this.AbaterFreteBaseCalculoPisCofins ?? true;
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Novo PISCOFINSTributadoEntrada
        /// </summary>
        /// <param name="cstpiscofins">CST de PISCOFINS</param>
        /// <param name="percentualBaseCalculo">Porcentagem da base de cálculo</param>
        /// <param name="percentual">Porcentagem pis cofins</param>
        /// <param name="abaterIcmsBaseCalculoPisCofins">Abater os valores de ICMS na base de calculo do PISCOFINS</param>
        public PISCOFINSTributadoEntrada(ICSTPISCOFINSTributado cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterIcmsBaseCalculoPisCofins, bool? abaterFreteBaseCalculoPisCofins)
            : base(cstpiscofins)
        {
            // Zero or negative percentages are rejected here, but the parameterless constructor
            // bypasses this check.
            AssertionConcern.AssertArgumentFalse(percentualBaseCalculo <= 0.0M, String.Format(Resources.Messages.exception_Invalido, "PercentualBaseCalculo", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(percentual <= 0.0M, String.Format(Resources.Messages.exception_Invalido, "Percentual", this.GetType().Name));
            
            this.PercentualBaseCalculo = percentualBaseCalculo;
            this.Percentual = percentual;
            this.AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            // Null is stored as given; the getter still reads it as true.
            this.AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
        }

        /// <summary>
        /// Novo PISCOFINSTributadoEntrada (Construtor para NH)
        /// </summary>
        public PISCOFINSTributadoEntrada() : base ()
        {
            // Reuses the deserialization default so instances built by NH without data also start
            // with the freight flag true.
            this.InitializeData(default(System.Runtime.Serialization.StreamingContext));
        }

        #endregion
    }
}
