/*
 * Builds the VPrest value block of the CT-e document model. It copies ValorPrestacaoServico as the
 * total and ValorReceber as the amount receivable, then appends the price components.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Valores;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class VPrestCteProjection
    {
        public static VPrest MorfarVPrest(this ConhecimentoTransporteEletronico cte)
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
