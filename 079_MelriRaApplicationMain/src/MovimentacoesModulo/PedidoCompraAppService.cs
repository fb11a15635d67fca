/*
 * Builds the purchase-order movement that the base service saves, from the DTO and the current
 * user. A new DTO is numbered from the purchase-order sequence in the configuration's Entrada
 * section. Any other DTO loads the stored movement by id and updates it with the projected one.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class PedidoCompraAppService : MovimentacaoAppServiceBase, IPedidoCompraAppService
    {
        /// <summary>
        /// Supplies the configuration that holds the reference to the purchase-order number
        /// sequence.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public PedidoCompraAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacaoRepositoryWrite)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var movimentacao = PedidoCompraProjection.MorfarPedidoCompra(dto, usuarioIdentity.NomeUsuario);

            // Only IsTransient decides the path here; a DTO whose Numero is zero is not
            // renumbered.
            if (dto.IsTransient())
            {
                // SetarNumero's return value is returned directly, so the numbered movement goes
                // back to the caller.
                return movimentacao.SetarNumero(
                    SequenciaMovimentacaoRepositoryWrite.Proximo(
                        ObjectId.Parse(configuracao.Entrada.SequenciaMovimentacaoPedidoCompra.Referencia)));
            }

            // ObjectId.Parse throws if dto.Id is not a valid ObjectId string. The stored movement
            // then absorbs the projected changes under the user's name.
            var contruirMovimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            return contruirMovimentacao.Atualizar(movimentacao, usuarioIdentity.NomeUsuario);
        }
    }
}
