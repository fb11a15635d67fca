/*
 * Converts a sales auxiliary document DTO into a Movimentacao, choosing between a delivery order
 * and a plain auxiliary sales document. The sequence matches the service-order projection: project
 * parcels, customer and company, wrap the parcels in a payment/receipt, build the freight
 * modality, then feed everything into the fluent MovimentacaoFactory. The field set differs: this
 * one carries volumes, e-commerce and marketplace order identifiers and origin flags. It omits
 * service-order data such as technician, objects or contract fields.
 */
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    /// <summary>
    /// Stateless static holder for the extension method below.
    /// </summary>
    public static class DocumentoAuxiliarVendaProjection
    {
        /// <summary>
        /// configuracao must be non-null, and so must the DTO's ModalidadeFrete, Prioridade,
        /// IndicadorOperacao and IndicadorPresencaComprador, since their members are read directly
        /// and a null throws before the document is built.
        /// </summary>
        public static Movimentacao MorfarDocumentoAuxiliarVenda(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao)
        {
            // A MovimentacaoDtoNull input yields null rather than an empty document.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // Parcels come first because the payment object depends on them. They are derived from
            // the emission date, customer, company, user and financial configuration.
            var parcelas = PagamentoRecebimentoProjection.MorfarParcelaRecebimentoAguardandoCollection(
                movimentacaoDto.PagamentosRecebimentos, movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // Only the parcels feed the payment/receipt; it is attached to the document further
            // down.
            IPagamentoRecebimento pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .Criar();

            // The freight value travels inside the modality object together with its code rather
            // than as a standalone total.
            ModalidadeFrete modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(movimentacaoDto.TotalFrete).Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // The type depends on IsDelivery: true gives PedidoDelivery, false gives
            // DocumentoAuxiliarVenda. Every other setter is the same in both cases, so a delivery
            // order carries the same items, volumes and payment as a normal sale. Items and
            // referenced documents are converted to arrays before being added; volumes are passed
            // as the projection returns them.
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(movimentacaoDto.IsDelivery ? TipoMovimentacao.PedidoDelivery : TipoMovimentacao.DocumentoAuxiliarVenda)
                .SetarNomeUsuario(nomeUsuario)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarDataHoraPrevisao(movimentacaoDto.DataHoraPrevisao)
                .SetarEmpresa(empresa)
                .SetarPrioridade(FluentFactory<Infrastructure.Crosscutting.Model.Prioridades.PrioridadeFactory>.Init().Criar(movimentacaoDto.Prioridade.Codigo))
                .SetarPessoa(pessoaHistorico)
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarModalidadeFrete(modalidadeFrete)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .SetarTransportadora(PessoaHistoricoProjection.MorfarPessoaHistorico(movimentacaoDto.Transportadora))
                .SetarVendedor(PessoaHistoricoProjection.MorfarPessoaHistorico(movimentacaoDto.VendedorResponsavel))
                .SetarTabelaPreco(TabelaPrecoProjection.Morfar(movimentacaoDto.TabelaPreco))
                .AdicionarVolumes(VolumeProjection.MorfarCollection(movimentacaoDto.Volumes))
                .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                .SetarIndicadorPresencaComprador(FluentFactory<IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                .SetarNumeroPedidoEcommerce(movimentacaoDto.NumeroPedidoEcommerce)
                .SetarIdPedidoMercadoLivre(movimentacaoDto.IdPedidoMercadoLivre)
                .SetarIdPedidoShopee(movimentacaoDto.IdPedidoShopee)
                .SetarOrigemMobile(movimentacaoDto.OrigemMobile)
                .SetarOrigemPedirMenu(movimentacaoDto.OrigemPedirMenu)
                .SetarAutorizacoes(movimentacaoDto.Autorizacoes.MorfarCollection())
                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado.ToStringEmptyWhenNull())
                .SetarFormaPagamento(movimentacaoDto.FormaPagamento.Morfar())
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
               .Criar();
            return movimentacao;
        }
    }
}
