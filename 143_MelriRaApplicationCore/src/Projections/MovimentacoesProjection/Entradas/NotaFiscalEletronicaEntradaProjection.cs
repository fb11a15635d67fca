/*
 * Converts an incoming electronic-invoice MovimentacaoDto into a Movimentacao, with the type fixed
 * to Nota_Fiscal_Eletronica_de_Entrada. The public method builds the payment plan, the counterpart
 * and company history snapshots and the freight modality. Next it cleans the DTO's list of
 * CPF/CNPJ numbers authorised to obtain the XML. Only after that does it run the
 * MovimentacaoFactory chain, which reads that list. The cleaning step writes back into the DTO, so
 * the caller's object is changed as a side effect. Besides the DTO, the method reads one setting
 * from the supplied Configuracao.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas
{
    public static class NotaFiscalEletronicaEntradaProjection
    {
        /// <summary>
        /// configuracao is used only for the Entrada setting that controls adding PIS/COFINS totals
        /// to the NF-e observation. A MovimentacaoDtoNull input returns before that setting is
        /// read.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalEletronicaEntrada(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao)
        {
            // The placeholder null DTO short-circuits to a null movement, before any nested part
            // of it is dereferenced.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>()) return null;

            // Unlike the purchase-invoice projection, the parcel sequence is handed to the payment
            // factory as returned, without ToListEmptyWhenNull.
            var parcelasPagamentos = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaPagamentoAguardandoCollection(
                movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario);

            // Counterpart and company become history snapshots; the carrier is converted the same
            // way, inline in the chain.
            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();
            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // Flagged as a payment; the parcels built above are attached to it.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init().SetarIsPagamento(true).SetarParcelas(parcelasPagamentos).Criar();

            // The freight value comes from TotalFrete, and the modality is chosen by its code.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
                                                                       .SetarValor(movimentacaoDto.TotalFrete)
                                                                       .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // This must run before the chain below, because AdicionarCpfCnpjAutorizacaoObterXmlNFe
            // reads the filtered list from the DTO. If it ran later, the company, counterpart and
            // carrier numbers would stay in the list.
            TratarListaCpfCnpjAutorizacaoObterXmlNfe(movimentacaoDto);

            // Items are converted here without a credit/debit flag. Only IndicadorLocalOperacao is
            // read with a null-conditional, so a missing one is set as null. The other nested DTOs
            // (model, purpose, DANFE orientation, presence and operation indicators, sequence) are
            // dereferenced directly. Of the sequence, only its Id is stored.
            return FluentFactory<MovimentacaoFactory>.Init()
                                .SetarNomeUsuario(nomeUsuario)
                                .SetarTipo(TipoMovimentacao.Nota_Fiscal_Eletronica_de_Entrada)
                                .SetarModelo(movimentacaoDto.Modelo.Morfar())
                                .SetarSerie(movimentacaoDto.Serie)
                                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                                .SetarDataHoraEntradaSaida(movimentacaoDto.DataHoraEntradaSaida)
                                .SetarDataPrevisaoEntrega(movimentacaoDto.DataPrevisaoEntrega)
                                .SetarEmpresa(empresa)
                                .SetarNumero(movimentacaoDto.Numero)
                                .SetarPessoa(pessoaHistorico)
                                .SetarOrientacaoDanfe(FluentFactory<OrientacaoDanfeFactory>.Init().Criar(movimentacaoDto.OrientacaoDanfe.Codigo))
                                .SetarFinalidadeEmissaoNfe(FluentFactory<FinalidadeEmissaoNFeFactory>.Init().Criar(movimentacaoDto.FinalidadeEmissaoNfe.Codigo))
                                .SetarTipoNotaCredito(movimentacaoDto.TipoNotaCredito)
                                .SetarTipoNotaDebito(movimentacaoDto.TipoNotaDebito)
                                .SetarIndicadorPresencaComprador(FluentFactory<IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                                .SetarNaturezaOperacao(movimentacaoDto.NaturezaOperacao.Morfar())
                                .SetarIeSubstitutoTributario(movimentacaoDto.IeSubstitutoTributario)
                                .AdicionarCpfCnpjAutorizacaoObterXmlNFe(movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe)
                                .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection.MorfarCollection(movimentacaoDto.DocumentosFiscaisReferenciados).ToArray())
                                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                                .SetarObservacao(movimentacaoDto.Observacao)
                                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado)
                                .SetarPagamentoRecebimento(pagamentoRecebimento)
                                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                                .SetarModalidadeFrete(modalidadeFrete)
                                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                                .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                                .SetarVeiculo(VeiculoProjection.Morfar(movimentacaoDto.Veiculo))
                                .SetarAtivo(movimentacaoDto.Ativo)
                                .SetarId(movimentacaoDto.Id)
                                .SetarVersao(movimentacaoDto.Versao)
                                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                                .AdicionarVolumes(VolumeProjection.MorfarCollection(movimentacaoDto.Volumes))
                                .SetarTransportadora(movimentacaoDto.Transportadora.MorfarPessoaHistorico())
                                .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                                .SetarObservacaoInteresseFisco(movimentacaoDto.ObservacaoInteresseFisco)
                                .SetarSequenciaMovimentacao(movimentacaoDto.SequenciaMovimentacao.Id)
                                .SetarMd5(movimentacaoDto.Md5)
                                .SetarAdicionarTotaisPisCofinsObservacaoNFe(configuracao.Entrada.AdicionarTotaisPisCofinsObservacaoNFe.Valor)
                                .SetarIntermediadorTransacao(movimentacaoDto.IntermediadorTransacao.Morfar())
                                .SetarIndicadorLocalOperacao(movimentacaoDto.IndicadorLocalOperacao?.Morfar())
                                .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                                .SetarTotalCustoAdicional(movimentacaoDto.TotalCustoAdicional)
                                .SetarDadosAgropecuario(DadosAgropecuarioProjection.Morfar(movimentacaoDto.DadosAgropecuarios))
                                .SetarGerarRegistroAjusteEInformacaoValores(movimentacaoDto.GerarRegistroAjusteEInformacaoValores)
                                .Criar();
        }

        /// <summary>
        /// Removes from the authorised CPF/CNPJ list the numbers of the company, the counterpart
        /// and the carrier, with one Except per party. Example: the list {A, B, A, C} with company
        /// A and counterpart C becomes {B}. Because LINQ Except returns distinct elements,
        /// duplicates are dropped too. The property is left holding a deferred query, which is
        /// evaluated when the factory enumerates it.
        /// </summary>
        private static void TratarListaCpfCnpjAutorizacaoObterXmlNfe(MovimentacaoDto movimentacaoDto)
        {
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe
                .Except(new List<string>() { movimentacaoDto.Empresa.CpfCnpj });
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe
                .Except(new List<string> { movimentacaoDto.Pessoa.CpfCnpj });
            // Transportadora.CpfCnpj is read directly, so the carrier DTO must be present when
            // this runs.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe
                .Except(new List<string> { movimentacaoDto.Transportadora.CpfCnpj });
        }
    }
}
