/*
 * Specializes the movement factory for mobile orders. It supplies a PedidoMobilePopulador as its
 * populator and hands DTO conversion straight to the base implementation.
 */
using MongoDB.Bson;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions.Application;
using MelriRa.Infrastructure.Crosscutting.Exceptions.CadastrosEmpresa;
using MelriRa.Infrastructure.Crosscutting.Exceptions.SequenciaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Exceptions.UnidadesMedidas;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoMobileFactory : MovimentacaoFactory
    {
        /// <summary>
        /// Each read builds a fresh populator bound to this factory, so no populator instance or
        /// state is shared between reads.
        /// </summary>
        protected override MovimentacaoPopulador Populador { get => new PedidoMobilePopulador(this); }

        /// <summary>
        /// Adds no mobile-order handling of its own. The whole DTO conversion is delegated to the
        /// base factory, and the populator it yields is returned unchanged, so any mobile-specific
        /// conversion step would go around this call.
        /// </summary>
        public override MovimentacaoPopulador DeDto(MovimentacaoDto movimentacaoDto)
        {
            MovimentacaoPopulador populador = base.DeDto(movimentacaoDto);

            return populador;
        }
    }
}
