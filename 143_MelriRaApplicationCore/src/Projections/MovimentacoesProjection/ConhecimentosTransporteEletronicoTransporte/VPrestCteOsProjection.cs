/*
 * Builds the VPrest value block for the ConhecimentoTransporteOutrosServicos document model from
 * the CT-e's total, amount receivable and price components. It has the same shape as MorfarVPrest
 * but targets the VPrest and Comp types of the outros serviços namespace.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Valores;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class VPrestCteOsProjection
    {
        public static VPrest MorfarVPrestCteOs(this ConhecimentoTransporteEletronico cte)
        {
            return VPrest
               .Criar()
               .ComValorTotalPrestacao(cte.ValorPrestacaoServico)
               .ComValorReceber(cte.ValorReceber)
               .AdicionarComponenteValorPrestacao(
                   cte
                       .ComponentesValorPrestacao
                       .Select(x =>
                           Comp
                               .Criar()
                               .ComNome(x.Nome)
                               .ComValor(x.Valor)
                       )
                       .ToList());
        }
    }
}
