/*
 * Converts a purchase-order MovimentacaoDto into a Movimentacao of type Pedido_de_Compra. It
 * builds the company and counterpart history snapshots and the freight modality. It then fills a
 * MovimentacaoFactory chain with fewer fields than the invoice projections. There is no payment
 * plan, only a payment form, and no fiscal fields such as series, model or access key.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas
{
    public static class PedidoCompraProjection
    {
        /// <summary>
        /// Returns null for the MovimentacaoDtoNull placeholder. Otherwise the order's planned date
        /// is taken from DataHoraPrevisao.
        /// </summary>
        public static Movimentacao MorfarPedidoCompra(this MovimentacaoDto movimentacaoDto, string nomeUsuario)
        {
            // The placeholder check has to come first, because the lines below dereference the
            // DTO's company, counterpart and freight modality.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())return null;

            // Company and counterpart are stored as history snapshots, not as the DTOs themselves.
            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();
            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            // The freight value comes from TotalFrete, and the modality is chosen by the DTO's
            // code.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
                                                                       .SetarValor(movimentacaoDto.TotalFrete)
                                                                       .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // Items are converted without the credit/debit flag. Here ObservacaoDocumentoImportado
            // goes through ToStringEmptyWhenNull, while the invoice projections pass it unchanged.
            return FluentFactory<MovimentacaoFactory>.Init()
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarTipo(TipoMovimentacao.Pedido_de_Compra)
                        .SetarNumero(movimentacaoDto.Numero)
                        .SetarFormaPagamento(movimentacaoDto.FormaPagamento.Morfar())
                        .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                        .SetarDataHoraPrevisao(movimentacaoDto.DataHoraPrevisao)
                        .SetarEmpresa(empresa)
                        .SetarPessoa(pessoaHistorico)
                        .SetarObservacao(movimentacaoDto.Observacao)
                        .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                        .SetarModalidadeFrete(modalidadeFrete)
                        .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                        .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                        .SetarAtivo(movimentacaoDto.Ativo)
                        .SetarId(movimentacaoDto.Id)
                        .SetarVersao(movimentacaoDto.Versao)
                        .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                        .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado.ToStringEmptyWhenNull())
                        .Criar();
        }
    }
}
