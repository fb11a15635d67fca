/*
 * Specialises the generic list-detail maintenance base for product grade DTOs, each edited through
 * a ProdutoEcommerceGradeFichaManutencaoDetalhe; the constructor passes the DTOs straight to the
 * base.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoGradeListaManutencaoDetalhe : ListaDetalheManutencaoBase<GradeProdutoSincronizacaoEcommerceDto, ProdutoEcommerceGradeFichaManutencaoDetalhe>
    {
        public ProdutoGradeListaManutencaoDetalhe(IEnumerable<GradeProdutoSincronizacaoEcommerceDto> dtos) : base(dtos) { }
    }
}
