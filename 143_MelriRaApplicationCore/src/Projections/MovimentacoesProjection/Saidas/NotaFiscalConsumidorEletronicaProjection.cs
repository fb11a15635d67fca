/*
 * Converts a consumer electronic invoice (NFC-e) DTO into a Movimentacao. Before building, it
 * takes the series and sequence identifier from an optional SequenciaMovimentacao, falling back to
 * the DTO's own values. It also prunes the list of CPF/CNPJ numbers allowed to fetch the invoice
 * XML, and that pruning rewrites the DTO in place, so the caller's object changes too. Parcels,
 * customer and company are projected as in the other outgoing-document projections. The fluent
 * MovimentacaoFactory then receives the invoice-specific data: payment items, change, cashback,
 * pharmacy portal data, tickets and credit/debit note types.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    /// <summary>
    /// Stateless holder; besides the public projection, its only member is the private list-pruning
    /// helper.
    /// </summary>
    public static class NotaFiscalConsumidorEletronicaProjection
    {
        /// <summary>
        /// sequenciaMovimentacao defaults to null; when given, its Serie is read through
        /// To&lt;SequenciaNFCe&gt;(). configuracao and the DTO's Empresa, Pessoa, Transportadora,
        /// ModalidadeFrete and IndicadorPresencaComprador must be non-null, since their members are
        /// read directly.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalConsumidorEletronica(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao, SequenciaMovimentacao sequenciaMovimentacao = null)
        {
            // A MovimentacaoDtoNull input returns null early, before the CPF/CNPJ list is touched.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // Parcels are built before the payment object that wraps them, from the emission date,
            // customer, company, user and financial configuration.
            var parcelas = PagamentoRecebimentoProjection.MorfarParcelaRecebimentoAguardandoCollection(
                movimentacaoDto.PagamentosRecebimentos, movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario,
                configuracao.Financeiro);

            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // Series and sequence id come from the same source, so they stay consistent. With a
            // sequence argument, both come from it and the DTO's Serie is ignored; with null, both
            // come from the DTO.
            var serie = sequenciaMovimentacao.IsNotNull() ? sequenciaMovimentacao.To<SequenciaNFCe>().Serie : movimentacaoDto.Serie;

            // The argument's Id is turned into a string with ToString, so both branches give the
            // same type to SetarSequenciaMovimentacao.
            var sequenciaMovimentacaoId = sequenciaMovimentacao.IsNotNull()
                ? sequenciaMovimentacao.Id.ToString()
                : movimentacaoDto.SequenciaMovimentacao.Id;

            // The payment/receipt wraps only the parcels; payment items are set separately through
            // SetarItensPagamentos.
            IPagamentoRecebimento pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .Criar();

            // This must run before the factory chain, because
            // AdicionarCpfCnpjAutorizacaoObterXmlNFe reads the very list this call rewrites on the
            // DTO.
            TratarListaCpfCnpjAutorizacaoObterXmlNfe(movimentacaoDto);

            // The type is fixed to NotaFiscalConsumidorEletronica. Payment items get a company
            // projected by PessoaProjection.Morfar, separate from the historical company given to
            // SetarEmpresa. The freight modality is built inline from TotalFrete and the modality
            // code.
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.NotaFiscalConsumidorEletronica)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarNumeroPdvScanntech(movimentacaoDto.NumeroPdvScanntech)
                .SetarComissaoSubsidiada(movimentacaoDto.ComissaoSubsidiada)
                .SetarControleContingencia(movimentacaoDto.ControleContingencia.TryParseReferencia())
                .SetarSerie(serie)
                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarEmpresa(empresa)
                .SetarPessoa(pessoaHistorico)
                .AdicionarCpfCnpjAutorizacaoObterXmlNFe(movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe)
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarItensPagamentos(movimentacaoDto.ItensPagamentos.MorfarCollection(empresa: PessoaProjection.Morfar(movimentacaoDto.Empresa), nomeUsuario: nomeUsuario))
                .SetarTroco(movimentacaoDto.Troco)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .SetarObservacaoInteresseFisco(movimentacaoDto.ObservacaoInteresseFisco)
                .SetarSequenciaMovimentacao(sequenciaMovimentacaoId)
                .SetarMd5(movimentacaoDto.Md5)
                .SetarConvenio(movimentacaoDto.Convenio.MorfarPessoaHistorico())
                .SetarDataHoraEntradaSaida(movimentacaoDto.DataHoraEntradaSaida)
                .SetarModalidadeFrete(FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(movimentacaoDto.TotalFrete).Criar(movimentacaoDto.ModalidadeFrete.Codigo))
                .SetarIndicadorPresencaComprador(FluentFactory<IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                .SetarDadosVeiculoMaquinaEquipamento(movimentacaoDto.DadosVeiculoMaquinaEquipamento.Morfar())
                .SetarIntermediadorTransacao(movimentacaoDto.IntermediadorTransacao.Morfar())
                .SetarOperacaoComEntregaDomicilio(movimentacaoDto.OperacaoComEntregaDomicilio.Morfar())
                .SetarUtilizouCashback(movimentacaoDto.UtilizouCashback)
                .SetarValorCashbackUtilizado(movimentacaoDto.ValorCashbackUtilizado)
                .SetarAutorizacoes(movimentacaoDto.Autorizacoes.MorfarCollection())
                .SetarOperadoraPortalDrogaria(movimentacaoDto.OperadoraPortalDrograria)
                .SetarNumeroAutorizacaoPortalDrogaria(movimentacaoDto.NumeroAutorizacaoPortalDrograria)
                .SetarMovimentacaoItemFinanceiro(movimentacaoDto.MovimentacaoItemFinanceiro)
                .SetarTickets(movimentacaoDto.Tickets)
                .SetarTipoNotaCredito(movimentacaoDto.TipoNotaCredito)
                .SetarTipoNotaDebito(movimentacaoDto.TipoNotaDebito)
                .Criar();
            return movimentacao;
        }

        /// <summary>
        /// Removes the company's, customer's and carrier's CPF/CNPJ from the authorisation list, so
        /// it keeps only other parties. Example: ["A","B","A","C","D"] with company "B", customer
        /// "C" and carrier "D" ends as ["A"], with the duplicate "A" also collapsed.
        /// </summary>
        private static void TratarListaCpfCnpjAutorizacaoObterXmlNfe(MovimentacaoDto movimentacaoDto)
        {
            // Enumerable.Except returns distinct elements and is deferred, so each reassignment
            // wraps the previous sequence and nothing is filtered until the factory enumerates it.
            // A null list throws ArgumentNullException here.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe =
                movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new List<string> {movimentacaoDto.Empresa.CpfCnpj});

            // Second pass: drops the customer's CPF/CNPJ from the already filtered sequence.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe =
                movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new List<string> {movimentacaoDto.Pessoa.CpfCnpj});

            // Third pass: drops the carrier's CPF/CNPJ, so Transportadora must be non-null even
            // when the invoice has no carrier data.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe =
                movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new List<string> {movimentacaoDto.Transportadora.CpfCnpj});
        }
    }
}
