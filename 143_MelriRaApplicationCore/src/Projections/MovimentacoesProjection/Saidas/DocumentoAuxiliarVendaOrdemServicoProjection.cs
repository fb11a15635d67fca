/*
 * Converts a service-order auxiliary sales document DTO into a Movimentacao domain object. The
 * extension method first projects the receivable parcels, the customer and the company into domain
 * forms. It then wraps the parcels in a payment/receipt object and builds the freight modality.
 * Finally it hands these, plus the DTO's scalar fields and sub-collections, to the fluent
 * MovimentacaoFactory chain. No state is kept between calls: the only inputs are the DTO, the user
 * name and the configuration, and the result is whatever Criar returns.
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
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Atendimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    /// <summary>
    /// Static holder for the extension method below; it keeps no fields, so concurrent calls do not
    /// interact.
    /// </summary>
    public static class DocumentoAuxiliarVendaOrdemServicoProjection
    {
        /// <summary>
        /// Preconditions follow from the member accesses. configuracao must be non-null because its
        /// Financeiro is read. The DTO's ModalidadeFrete, Atendimento, Prioridade,
        /// IndicadorOperacao, IndicadorPresencaComprador and TipoDavOs must be non-null because
        /// their Codigo is read directly. A null one throws NullReferenceException before Criar
        /// runs.
        /// </summary>
        public static Movimentacao MorfarDocumentoAuxiliarVendaOrdemServico(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao)
        {
            // The null-object DTO short-circuits to a null Movimentacao, so callers must handle
            // null rather than expect an empty document.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // Parcels are built first because the payment object below needs them. The emission
            // date, customer, company, user and financial settings are passed so each parcel is
            // derived from the same data the document carries.
            var parcelas = PagamentoRecebimentoProjection.MorfarParcelaRecebimentoAguardandoCollection(
                movimentacaoDto.PagamentosRecebimentos, movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // The payment/receipt is built from the parcels alone and is attached to the document
            // later through SetarPagamentoRecebimento.
            IPagamentoRecebimento pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .Criar();

            // The DTO's total freight value is paired with the modality code here, so freight
            // reaches the document only inside this object, not as a separate total.
            ModalidadeFrete modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(movimentacaoDto.TotalFrete).Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // The type is fixed to DocumentoAuxiliarVendaOrdemServico. Compared with the plain
            // sales projection, this adds service-order data: Atendimento, receipt date,
            // technician, objects, animals, TipoDavOs, the order status (projected with the user
            // name) and contract fields. Items and referenced documents are materialised with
            // ToArray before being added.
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarDataHoraRecebimento(movimentacaoDto.DataHoraRecebimento)
                .SetarDataHoraPrevisao(movimentacaoDto.DataHoraPrevisao)
                .SetarAtendimento(FluentFactory<AtendimentoFactory>.Init().Criar(movimentacaoDto.Atendimento.Codigo))
                .SetarPrioridade(FluentFactory<Infrastructure.Crosscutting.Model.Prioridades.PrioridadeFactory>.Init().Criar(movimentacaoDto.Prioridade.Codigo))
                .SetarEmpresa(empresa)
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
                .SetarTecnico(PessoaHistoricoProjection.MorfarPessoaHistorico(movimentacaoDto.TecnicoResponsavel))
                .SetarObjetos(ObjetoMovimentacaoProjection.MorfarCollection(movimentacaoDto.Objetos))
                .SetarAnimais(AnimalMovimentacaoProjection.MorfarCollection(movimentacaoDto.Animais))
                .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                .SetarIndicadorPresencaComprador(FluentFactory<IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                .SetarTipoDavOs(FluentFactory<Infrastructure.Crosscutting.Model.TipoDavOs.TipoDavOsFactory>.Init().Criar(movimentacaoDto.TipoDavOs.Codigo))
                .SetarStatusDocumentoAuxiliarOrdemServico(movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.Morfar(nomeUsuario))
                .SetarAutorizacoes(movimentacaoDto.Autorizacoes.MorfarCollection())
                .SetarDadosContrato(movimentacaoDto.DadosContratoDavOs.ToStringEmptyWhenNull())
                .SetarDataVencimentoContrato(movimentacaoDto.DataVencimentoContrato)
                .SetarImprimirPagamentoContrato(movimentacaoDto.ImprimirPagamentoContratoLocacao)
                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado.ToStringEmptyWhenNull())
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .SetarFormaPagamento(movimentacaoDto.FormaPagamento.Morfar())
                .Criar();
            return movimentacao;
        }
    }
}
