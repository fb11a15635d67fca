/*
 * Computes the PIS/COFINS amount for an entry item under tax substitution. The base starts from
 * the attached item's total plus its freight, may drop the item's ICMS value and the freight, is
 * scaled by the base percentage through the calculation service, and is floored at zero before the
 * rate is applied. The constructor fixes all settings, and after deserialization a missing freight
 * flag is filled with true.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSSubstituicaoTributariaEntrada : PISCOFINSEntrada, IPISCOFINSSubstituicaoTributaria
    {
        public PISCOFINSSubstituicaoTributariaEntrada(ICSTPISCOFINSSubstituicaoTributaria cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterIcmsBaseCalculoPisCofins, bool? abaterFreteBaseCalculoPisCofins)
            : base(cstpiscofins)
        {
            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
        }

        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal Percentual { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                var valorTotal = (_item?.Total ?? 0) + (_item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0);

                if (AbaterIcmsBaseCalculoPisCofins)
                {
                    valorTotal -= _item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? 0;
                }

                // A null flag counts as true, so freight is excluded unless the flag is explicitly
                // false: a total of 100 with freight 10 gives 110, and this step brings it back to
                // 100.
                if (AbaterFreteBaseCalculoPisCofins ?? true)
                {
                    valorTotal -= _item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0;
                }

                var valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(valorTotal, PercentualBaseCalculo);

                // A base that the deductions push below zero is returned as zero.
                return valorBaseCalculo >= 0 ? valorBaseCalculo : 0;
            }
        }

        public virtual decimal Valor => CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }

        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        [OnDeserialized]
        private void UpgradeAbaterFreteBaseCalculoPisCofins(StreamingContext c)
        {
            // Uses the same null-as-true default as the getter, so an object stored without the
            // flag still excludes freight.
            AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
        }

        public PISCOFINSSubstituicaoTributariaEntrada()
        {
        }
    }
}
