/*
 * Turns a MovimentacaoConversao into a domain Movimentacao and records a summary of the result in
 * InformacaoSalva. RetornaObjetoMovimentacao fills a MovimentacaoFactory with the fields every
 * movement has, including its items, person and payment or receipt. It then passes the factory to
 * a chain of Setar helpers, and each helper adds fields only when the conversion object is of its
 * type. After Criar, it copies the emission time onto the histories and applies the access key.
 * The RetornarBySwitch helpers map conversion enums to domain objects, and ValidarModelo picks a
 * document model.
 */
using System;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using NotaFiscal = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal.NotaFiscal;
using NotaFiscalEletronica = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal.NotaFiscalEletronica;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class MovimentacaoProjection
    {
        /// <summary>
        /// Records the created movement in InformacaoSalva under the conversion identifier. The as
        /// casts give null for other types, so type-specific values fall back to defaults. The
        /// access key comes from DocumentoFiscalEletronico first, then NotaFiscalCompra, else an
        /// empty string. For anything that is not a CupomFiscal, Coo and NumeroSequencialEcf become
        /// 0 and NumeroFabricacao becomes an empty string.
        /// </summary>
        private static void SetarInformacaoMovimentacao(int identificador, Movimentacao movimentacao)
        {
            var cupomFiscal = movimentacao as MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscal;
            var notaFiscalCompra = movimentacao as NotaFiscalCompra;
            var documentoFiscalEletronico = movimentacao as DocumentoFiscalEletronico;
            
            InformacaoSalva.Init()
                .AdicionarMovimentacoes(
                    movimentacao.Id.ToString(), 
                    identificador, 
                    movimentacao.Numero, 
                    movimentacao.Pessoa.PessoaReferencia.ToString(), 
                    movimentacao.Pessoa.Nome, 
                    movimentacao.Situacao.Codigo, 
                    documentoFiscalEletronico?.ChaveAcesso ?? notaFiscalCompra?.ChaveAcesso ?? string.Empty, 
                    cupomFiscal?.Coo ?? 0,
                    movimentacao.DataHoraEmissao, 
                    cupomFiscal?.NumeroFabricacao ?? string.Empty,
                    movimentacao.Tipo.ToString(), 
                    cupomFiscal?.NumeroSequencialEcf ?? 0);
        }
        
        /// <summary>
        /// Extension entry point. It returns the created movement, or null if any step throws. In
        /// that case the exception message and the conversion object are logged through ErrorInfo,
        /// and nothing is recorded in InformacaoSalva. Callers must handle a null result.
        /// </summary>
        public static Movimentacao RetornaObjetoMovimentacao(this MovimentacaoConversao movimentacaoConversao)
        {
            try
            {
                // The person history is built once and used twice, for item calculation and as the
                // movement's person, so both refer to the same object.
                var pessoaHistorico = PessoaProjection.MorfarHistorico(movimentacaoConversao.Pessoa);

                // The factory chain sets the fields common to all movement types. Payment or
                // receipt data is built first by RetornarPagamentoRecebimento. Items are morphed
                // with the movement type, the person and company histories, the system-calculated
                // flag, whether the origin is Entrada, and whether the type is one of the
                // auxiliary types listed in VerificaMovimentacaoAuxiliar.
                var movimentacao = MovimentacaoFactory.Init()
                    .SetarNumero(movimentacaoConversao.Numero)
                    .SetarTipo(movimentacaoConversao.TipoMovimentacao)
                    .SetarDataHoraEmissao(movimentacaoConversao.DataHoraEmissao)
                    .SetarNomeUsuario(movimentacaoConversao.NomeUsuario)
                    .SetarTotalDescontoAplicado(movimentacaoConversao.TotalDescontoAplicado)
                    .SetarTotalOutrasDespesas(movimentacaoConversao.TotalOutrasDespesas)
                    .SetarPagamentoRecebimento(RetornarPagamentoRecebimento(movimentacaoConversao))
                    .SetarSituacao((int) movimentacaoConversao.SituacaoMovimentacao)
                    .AdicionarItens(ItemProjection.MorfarCollection(
                        movimentacaoConversao.Itens,
                        movimentacaoConversao.TipoMovimentacao,
                        pessoaHistorico,
                        InformacaoPadrao.EmpresaHistorico,
                        movimentacaoConversao.CalculadoPeloSistema,
                        movimentacaoConversao.OrigemMovimento == TipoOrigemMovimento.Entrada,
                        VerificaMovimentacaoAuxiliar(movimentacaoConversao.TipoMovimentacao)))
                    .SetarPessoa(pessoaHistorico)
                    .SetarConversao()
                    .SetarEmpresa(InformacaoPadrao.EmpresaHistorico);

                // Each of the following helpers tests the runtime type of the conversion object
                // and returns at once when it does not match. A conversion whose class derives
                // from several of the tested types is handled by each matching helper in this
                // order, so later calls such as SetarChaveAcesso or SetarTransportadora may set a
                // field an earlier one already set.
                SetarDocumentoAuxiliar(movimentacao, movimentacaoConversao);
                SetarDocumentoAuxiliarPrevisao(movimentacao, movimentacaoConversao);
                SetarDocumentoAuxiliarVendaBase(movimentacao, movimentacaoConversao);
                SetarPedidoCompra(movimentacao, movimentacaoConversao);
                SetarDocumentoAuxiliarVendaOrdemServico(movimentacao, movimentacaoConversao);
                SetarDocumentoFiscal(movimentacao, movimentacaoConversao);
                SetarNotaFiscal(movimentacao, movimentacaoConversao);
                SetarNotaFiscalEletronicaSaida(movimentacao, movimentacaoConversao);
                SetarNotaFiscalServico(movimentacao, movimentacaoConversao);
                SetarDocumentoFiscalEletronico(movimentacao, movimentacaoConversao);
                SetarNotaFiscalConsumidorEletronica(movimentacao, movimentacaoConversao);
                SetarCupomFiscal(movimentacao, movimentacaoConversao);
                SetarCupomFiscalEletronico(movimentacao, movimentacaoConversao);

                // Criar builds the movement from everything accumulated on the factory, so all
                // Setar calls must come before it.
                var movimentacaoCriada = movimentacao.Criar();

                // Every history entry of the created movement takes the emission date and time.
                // The histories therefore follow the source document's date rather than whatever
                // time they were given when created.
                foreach (var historico in movimentacaoCriada.Historicos)
                {
                    historico.SetarDataHora(movimentacaoCriada.DataHoraEmissao);
                }
                
                // The access key is applied to the created object here, after Criar, in addition
                // to any key the factory received earlier.
                SetarChaveAcessoDocumentoFiscalEletronico(movimentacaoCriada, movimentacaoConversao);
                
                SetarInformacaoMovimentacao(movimentacaoConversao.Id, movimentacaoCriada);
                
                return movimentacaoCriada;
            }
            catch (Exception e)
            {
                ErrorInfo.AdicionarLog("Movimentacao", e.Message, movimentacaoConversao);
                return null;
            }
        }

        /// <summary>
        /// For auxiliary documents, sets insurance total, freight mode and observation. The freight
        /// value is the sum of Frete over items of type ItemDocumento only, and other item types
        /// are skipped. For example, items with Frete 5.00 and 7.50 give 12.50, and with no such
        /// items the sum is 0. When the mode is SemFrete, the value is discarded by
        /// RetornaModalidadeFrete.
        /// </summary>
        private static void SetarDocumentoAuxiliar(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoAuxiliarConversao documentoAuxiliarConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarTotalSeguro(documentoAuxiliarConversao.TotalSeguro)
                .SetarModalidadeFrete(RetornaModalidadeFrete(
                    documentoAuxiliarConversao.ModalidadeFrete, 
                    documentoAuxiliarConversao.Itens
                        .OfType<ItemDocumento>().Sum(s => s.Frete)))
                .SetarObservacao(documentoAuxiliarConversao.Observacao);
        }

        /// <summary>
        /// Adds only the expected date and time for forecast-type auxiliary documents.
        /// </summary>
        private static void SetarDocumentoAuxiliarPrevisao(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoAuxiliarPrevisaoConversao documentoAuxiliarPrevisaoConversao)
            {
                return;
            }
            
            movimentacaoFactory.SetarDataHoraPrevisao(documentoAuxiliarPrevisaoConversao.DataHoraPrevisao);
        }

        /// <summary>
        /// The price table is found by indexing InformacaoPadrao.TabelasPreco with the source table
        /// Id and taking the first entry. An Id missing from that lookup is not guarded here, so
        /// any exception reaches the catch in RetornaObjetoMovimentacao. A carrier or seller that
        /// is a PessoaHistoricoNull is stored as null instead of being morphed.
        /// </summary>
        private static void SetarDocumentoAuxiliarVendaBase(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarPrioridade(RetornaPrioridade(documentoAuxiliarVendaBaseConversao.Prioridade))
                .SetarTabelaPreco(InformacaoPadrao.TabelasPreco[documentoAuxiliarVendaBaseConversao.TabelaPreco.Id].FirstOrDefault())
                .SetarTransportadora(documentoAuxiliarVendaBaseConversao.Transportadora.Is<PessoaHistoricoNull>() 
                    ? null
                    : PessoaProjection.MorfarHistorico(documentoAuxiliarVendaBaseConversao.Transportadora))
                .SetarVendedor(documentoAuxiliarVendaBaseConversao.Vendedor.Is<PessoaHistoricoNull>() 
                    ? null
                    : PessoaProjection.MorfarHistorico(documentoAuxiliarVendaBaseConversao.Vendedor));
        }

        /// <summary>
        /// The payment form is found through InformacaoPadrao.FormasPagamento by its reference.
        /// FirstOrDefault gives null when the matching group is empty.
        /// </summary>
        private static void SetarPedidoCompra(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not PedidoCompraConversao pedidoCompraConversao)
            {
                return;
            }
            
            movimentacaoFactory.SetarFormaPagamento(InformacaoPadrao.FormasPagamento[pedidoCompraConversao.FormaPagamento.FormaPagamentoReferencia].FirstOrDefault());
        }

        /// <summary>
        /// Service-order documents add the receipt time, the attendance kind, the morphed object
        /// collection and the technician. Unlike carrier and seller elsewhere, the technician is
        /// morphed without a PessoaHistoricoNull check.
        /// </summary>
        private static void SetarDocumentoAuxiliarVendaOrdemServico(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoAuxiliarVendaOrdemServicoConversao documentoAuxiliarVendaOrdemServicoConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarDataHoraRecebimento(documentoAuxiliarVendaOrdemServicoConversao.DataHoraRecebimento)
                .SetarAtendimento(RetornaAtendimento(documentoAuxiliarVendaOrdemServicoConversao.Atendimento))
                .SetarObjetos(ObjetoMovimentacaoProjection.MorfarCollection(documentoAuxiliarVendaOrdemServicoConversao.Objetos))
                .SetarTecnico(PessoaProjection.MorfarHistorico(documentoAuxiliarVendaOrdemServicoConversao.Tecnico));
        }

        /// <summary>
        /// For fiscal documents, sets model, series, imported-document observation and referenced
        /// movements. The model comes from ValidarModelo, which falls back to a type-based default
        /// when the source model code is not found.
        /// </summary>
        private static void SetarDocumentoFiscal(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoFiscalConversao documentoFiscalConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarModelo(ValidarModelo(documentoFiscalConversao))
                .SetarSerie(documentoFiscalConversao.Serie)
                .SetarObservacaoDocumentoImportado(documentoFiscalConversao.ObservacaoDocumentoImportado)
                .AdicionarMovimentacoesReferenciadas(
                    MovimentacaoReferenciadaProjection.MorfarCollection(documentoFiscalConversao.MovimentacoesReferenciadas));
        }

        /// <summary>
        /// Nota fiscal fields include entry or exit time, additional data, access key, NF-e
        /// purpose, volumes, vehicle, operation nature and carrier. The carrier becomes null when
        /// the source is a PessoaHistoricoNull.
        /// </summary>
        private static void SetarNotaFiscal(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not NotaFiscalConversao notaFiscalConversao)
            {
                return;
            }

            movimentacaoFactory
                .SetarDataHoraEntradaSaida(notaFiscalConversao.DataHoraEntradaSaida)
                .SetarDadosAdicionais(notaFiscalConversao.DadosAdicionais)
                .SetarChaveAcesso(notaFiscalConversao.ChaveAcesso)
                .SetarFinalidadeEmissaoNfe(RetornarFinalidadeEmissaoNfe(notaFiscalConversao.FinalidadeEmissaoNfe))
                .AdicionarVolumes(VolumeProjection.MorfarCollection(notaFiscalConversao.Volumes))
                .SetarVeiculo(VeiculoProjection.Morfar(notaFiscalConversao.Veiculo))
                .SetarNaturezaOperacao(NaturezaOperacaoProjection.Morfar(notaFiscalConversao.NaturezaOperacao))
                .SetarTransportadora(notaFiscalConversao.Transportadora.Is<PessoaHistoricoNull>() 
                    ? null
                    : PessoaProjection.MorfarHistorico(notaFiscalConversao.Transportadora));
        }

        /// <summary>
        /// Export fields, which are departure UF, shipping place and dispatch place, are set only
        /// for outgoing NF-e conversions whose operation nature code is 7. Any other code returns
        /// without change. The UF is resolved from its IBGE code.
        /// </summary>
        private static void SetarNotaFiscalEletronicaSaida(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not NotaFiscalEletronicaSaidaConversao notaFiscalEletronicaSaidaConversao ||
                notaFiscalEletronicaSaidaConversao.NaturezaOperacao.Codigo != 7)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarUfSaidaPais(UFValueObjectService.ObterPorCodigoIbge(notaFiscalEletronicaSaidaConversao.UfCodigoIbgePais))
                .SetarLocalEmbarque(notaFiscalEletronicaSaidaConversao.LocalEmbarque)
                .SetarLocalDespacho(notaFiscalEletronicaSaidaConversao.LocalDespacho);
        }

        /// <summary>
        /// Service invoices set the access key and execution time.
        /// </summary>
        private static void SetarNotaFiscalServico(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not NotaFiscalServicoConversao notaFiscalServicoConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarChaveAcesso(notaFiscalServicoConversao.ChaveAcesso)
                .SetarDataHoraExecucao(notaFiscalServicoConversao.DataHoraExecucao);
        }

        /// <summary>
        /// Electronic fiscal documents set sequence, DANFE orientation, buyer presence, substitute
        /// IE, the CPF/CNPJ list allowed to fetch the XML, referenced fiscal documents,
        /// final-consumer indicator and tax-authority observation. The enum-backed values go
        /// through the RetornarBySwitch helpers, so unmatched values take their defaults.
        /// </summary>
        private static void SetarDocumentoFiscalEletronico(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarSequenciaMovimentacao(documentoFiscalEletronicoConversao.SequenciaMovimentacaoReferencia)
                .SetarOrientacaoDanfe(RetornaOrientacaoDanfe(documentoFiscalEletronicoConversao.OrientacaoDanfe))
                .SetarIndicadorPresencaComprador(RetornaIndicadorPresencaComprador(documentoFiscalEletronicoConversao.IndicadorPresencaComprador))
                .SetarIeSubstitutoTributario(documentoFiscalEletronicoConversao.IeSubstitutoTributario)
                .AdicionarCpfCnpjAutorizacaoObterXmlNFe((System.Collections.Generic.IEnumerable<string>) documentoFiscalEletronicoConversao.ListaCpfCnpjAutorizacaoObterXmlDaNfe)
                .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection.MorfarCollection(documentoFiscalEletronicoConversao.DocumentosFiscaisReferenciados))
                .SetarIndicadorOperacaoConsumidorFinal(RetornaIndicadorOperacaoConsumidorFinal(documentoFiscalEletronicoConversao.IndicadorOperacaoConsumidorFinal))
                .SetarObservacaoInteresseFisco(documentoFiscalEletronicoConversao.ObservacaoInteresseFisco);
        }

        /// <summary>
        /// NFC-e sets change given and the payment items, morphed by PagamentoProjection.
        /// </summary>
        private static void SetarNotaFiscalConsumidorEletronica(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not NotaFiscalConsumidorEletronicaConversao notaFiscalConsumidorEletronicaConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarTroco(notaFiscalConsumidorEletronicaConversao.Troco)
                .SetarItensPagamentos(PagamentoProjection.MorfarCollection(notaFiscalConsumidorEletronicaConversao.ItensPagamentos));
        }

        /// <summary>
        /// ECF coupon fields are copied one-to-one. The CCF is taken from the conversion's Numero,
        /// so CCF and movement number share the same source value.
        /// </summary>
        private static void SetarCupomFiscal(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not CupomFiscalConversao cupomFiscalConversao)
            {
                return;
            }

            movimentacaoFactory
                .SetarDataMovimento(cupomFiscalConversao.DataMovimento)
                .SetarNumeroFabricacao(cupomFiscalConversao.NumeroFabricacao)
                .SetarMfAdicional(cupomFiscalConversao.MfAdicional)
                .SetarModeloEcf(cupomFiscalConversao.ModeloEcf)
                .SetarNumeroSequencialEcf(cupomFiscalConversao.NumeroSequencialEcf)
                .SetarCoo(cupomFiscalConversao.Coo)
                .SetarCcf(cupomFiscalConversao.Numero)
                .SetarGnfCcd(cupomFiscalConversao.GnfCcd)
                .SetarItensPagamentos(PagamentoProjection.MorfarCollection(cupomFiscalConversao.ItensPagamentos));
        }

        /// <summary>
        /// SAT coupons set the SAT manufacture number, access key and payment items.
        /// </summary>
        private static void SetarCupomFiscalEletronico(MovimentacaoFactory movimentacaoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not CupomFiscalEletronicoConversao cupomFiscalEletronicoConversao)
            {
                return;
            }
            
            movimentacaoFactory
                .SetarNumeroFabricaoSat(cupomFiscalEletronicoConversao.NumeroFabricacao)
                .SetarChaveAcesso(cupomFiscalEletronicoConversao.ChaveAcesso)
                .SetarItensPagamentos(PagamentoProjection.MorfarCollection(cupomFiscalEletronicoConversao.ItensPagamentos));
        }

        /// <summary>
        /// Adds a single cash parcel to the factory. The movement counts as a payment only for
        /// NotaFiscalCompra and NotaFiscalEletronicaEntrada types. The parcel amount is the sum of
        /// TotalLiquido over all items. For example, items of 10.00 and 15.50 give one parcel of
        /// 25.50, and an empty item list gives 0. The movement number, as a string, identifies the
        /// parcel.
        /// </summary>
        private static void SetarPagamentoReceimentoPadrao(
            PagamentoRecebimentoFactory pagamentoRecebimentoFactory,
            MovimentacaoConversao movimentacaoConversao)
        {
            var pagamento = movimentacaoConversao.TipoMovimentacao == TipoMovimentacao.NotaFiscalCompra ||
                            movimentacaoConversao.TipoMovimentacao == TipoMovimentacao.NotaFiscalEletronicaEntrada;
            
            pagamentoRecebimentoFactory
                .SetarIsPagamento(pagamento)
                .AdicionarParcela(ParcelaAVistaProjection.CriarParcelaAVista(
                    movimentacaoConversao.Numero.ToString(),
                    movimentacaoConversao.Pessoa,
                    movimentacaoConversao.DataHoraEmissao,
                    movimentacaoConversao.Itens.Sum(i => i.TotalLiquido),
                    movimentacaoConversao.NomeUsuario,
                    pagamento));
        }

        /// <summary>
        /// Builds the payment or receipt for the movement. With no parcel references, one default
        /// cash parcel is used. Otherwise each reference is looked up in InformacaoPadrao.Parcelas,
        /// and SingleOrDefault throws if a reference maps to more than one parcel.
        /// </summary>
        private static IPagamentoRecebimento RetornarPagamentoRecebimento(MovimentacaoConversao movimentacaoConversao)
        {
            var pagamentoRecebimentoFactory = PagamentoRecebimentoFactory.Init();

            if (!movimentacaoConversao.ParcelasReferencia.Any())
            {
                SetarPagamentoReceimentoPadrao(pagamentoRecebimentoFactory, movimentacaoConversao);
            }
            
            foreach (var parcelaReferencia in movimentacaoConversao.ParcelasReferencia)
            {
                var parcela = InformacaoPadrao.Parcelas[parcelaReferencia].SingleOrDefault();

                // Because && binds tighter than ||, this reads as a payment parcel on a Saida
                // movement or a receipt parcel on an Entrada movement. In those cases the stored
                // parcel is not used and a default cash parcel is added in its place.
                if (parcela is MelriRa.Domain.Main.Aggregates
                        .FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos
                        .ParcelaPagamento &&
                        movimentacaoConversao.OrigemMovimento == TipoOrigemMovimento.Saida ||
                    parcela is MelriRa.Domain.Main.Aggregates
                        .FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
                        .ParcelaRecebimento &&
                        movimentacaoConversao.OrigemMovimento == TipoOrigemMovimento.Entrada)
                {
                    SetarPagamentoReceimentoPadrao(pagamentoRecebimentoFactory, movimentacaoConversao);
                }
                else
                {
                    // In the other cases the stored parcel is kept. IsPagamento follows the
                    // parcel's own type and is set again for each parcel, so the last one
                    // processed decides the flag. A null lookup result matches neither type and
                    // also reaches this branch with the flag set to false.
                    pagamentoRecebimentoFactory
                        .SetarIsPagamento(
                            parcela is MelriRa.Domain.Main.Aggregates
                                .FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos
                                .ParcelaPagamento);

                    pagamentoRecebimentoFactory.AdicionarParcela(parcela);
                }
            }

            return pagamentoRecebimentoFactory.Criar();
        }
        
        /// <summary>
        /// Works on the created movement rather than the factory. It sets the key only when the
        /// conversion is a DocumentoFiscalEletronicoConversao and the created object is a
        /// DocumentoFiscalEletronico. Otherwise the null-conditional call does nothing.
        /// </summary>
        private static void SetarChaveAcessoDocumentoFiscalEletronico(Movimentacao movimentacao,
            MovimentacaoConversao movimentacaoConversao)
        {
            if (movimentacaoConversao is not DocumentoFiscalEletronicoConversao)
            {
                return;
            }
            
            var documentoFiscalEletronicoConversao = (DocumentoFiscalEletronicoConversao) movimentacaoConversao;
            (movimentacao as DocumentoFiscalEletronico)?.SetarChaveAcesso(documentoFiscalEletronicoConversao.ChaveAcesso);
        }

        #region RetornarBySwitch

        /// <summary>
        /// Externo maps to Externo, and every other value maps to Interno.
        /// </summary>
        private static Atendimento RetornaAtendimento(TipoAtendimento atendimento)
        {
            return atendimento == TipoAtendimento.Externo
                ? (Atendimento) new Externo()
                : new Interno();
        }

        /// <summary>
        /// Values other than Baixa and Alta, including any undefined enum value, map to Normal.
        /// </summary>
        private static Prioridade RetornaPrioridade(TipoPrioridade prioridade)
        {
            switch (prioridade)
            {
                case TipoPrioridade.Baixa:
                    return new Baixa();
                case TipoPrioridade.Alta:
                    return new Alta();
                default:
                    return new MelriRa.Infrastructure.Crosscutting.Model.Prioridades.Normal();
            }
        }

        /// <summary>
        /// The three carrier-paid modes keep the freight value. Any other mode gives SemFrete, and
        /// the value is dropped.
        /// </summary>
        private static ModalidadeFrete RetornaModalidadeFrete(TipoModalidadeFrete modalidadeFrete, decimal valor)
        {
            switch (modalidadeFrete)
            {
                case TipoModalidadeFrete.PorContaEmitente:
                    return new PorContaEmitente(valor);
                case TipoModalidadeFrete.PorContaDestinatarioRemetente:
                    return new PorContaDestinatarioRemetente(valor);
                case TipoModalidadeFrete.PorContaTerceiro:
                    return new PorContaTerceiros(valor);
                default:
                    return new SemFrete();
            }
        }

        /// <summary>
        /// Complementar, AjusteEstorno and DevolucaoRetorno have their own classes, and every other
        /// value falls back to NFeNormal.
        /// </summary>
        private static FinalidadeEmissaoNFe RetornarFinalidadeEmissaoNfe(
            TipoFinalidadeEmissaoNfe finalidadeEmissaoNfe)
        {
            switch (finalidadeEmissaoNfe)
            {
                case TipoFinalidadeEmissaoNfe.Complementar:
                    return new NFeComplementar();
                case TipoFinalidadeEmissaoNfe.AjusteEstorno:
                    return new NFeAjuste();
                case TipoFinalidadeEmissaoNfe.DevolucaoRetorno:
                    return new DevolucaoMercadoria();
                default:
                    return new NFeNormal();
            }
        }

        /// <summary>
        /// Landscape and NFC-e layouts are explicit, and anything else uses the normal portrait
        /// DANFE.
        /// </summary>
        private static OrientacaoDanfe RetornaOrientacaoDanfe(TipoOrientacaoDanfe orientacaoDanfe)
        {
            switch (orientacaoDanfe)
            {
                case TipoOrientacaoDanfe.DanfeNormalPaisagem:
                    return new DanfeNormalPaisagem();
                case TipoOrientacaoDanfe.DanfeNfce:
                    return new DanfeNFCe();
                default:
                    return new DanfeNormalRetrato();
            }
        }

        /// <summary>
        /// Five presence kinds map to their classes, and any other value gives NaoSeAplica.
        /// </summary>
        private static IndicadorPresencaComprador RetornaIndicadorPresencaComprador(
            TipoIndicadorPresencaComprador indicadorPresencaComprador)
        {
            switch (indicadorPresencaComprador)
            {
                case TipoIndicadorPresencaComprador.OperacaoPresencial:
                    return new OperacaoPresencial();
                case TipoIndicadorPresencaComprador.OperaçaoNaoPresencialPelaInternet:
                    return new OperacaoNaoPresencialPelaInternet();
                case TipoIndicadorPresencaComprador.OperaçaoNaoPresencialTeleatendimento:
                    return new OperacaoNaoPresencialTeleatendimento();
                case TipoIndicadorPresencaComprador.NfceEmOperacaoComEntregaDomicilio:
                    return new NfceEmOperacaoComEntregaADomicilio();
                case TipoIndicadorPresencaComprador.OperacaoNaoPresencialOutros:
                    return new OperacaoNaoPresencialOutros();
                default:
                    return new NaoSeAplica();
            }
        }

        /// <summary>
        /// Only ConsumidorFinal maps to ConsumidorFinal, and every other value maps to the Normal
        /// indicator.
        /// </summary>
        private static IndicadorOperacaoConsumidorFinal RetornaIndicadorOperacaoConsumidorFinal(
            TipoIndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal)
        {
            return indicadorOperacaoConsumidorFinal == TipoIndicadorOperacaoConsumidorFinal.ConsumidorFinal
                ? (IndicadorOperacaoConsumidorFinal) new ConsumidorFinal()
                : new MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.Normal();
        }

        #endregion

        #region Validacoes
        
        /// <summary>
        /// Returns true for the six auxiliary movement types DAV, DAV-OS, quote, delivery, pre-sale
        /// and purchase order. The result is passed to ItemProjection.MorfarCollection as its last
        /// argument.
        /// </summary>
        private static bool VerificaMovimentacaoAuxiliar(TipoMovimentacao tipoMovimentacao)
        {
            return tipoMovimentacao == TipoMovimentacao.Dav ||
                   tipoMovimentacao == TipoMovimentacao.DavOs ||
                   tipoMovimentacao == TipoMovimentacao.Orcamento ||
                   tipoMovimentacao == TipoMovimentacao.Delivery ||
                   tipoMovimentacao == TipoMovimentacao.PreVenda ||
                   tipoMovimentacao == TipoMovimentacao.PedidoCompra;
        }

        /// <summary>
        /// Looks up ModelosDocumentoFiscal.Dados for the first entry whose Modelo equals the
        /// conversion's model. When none matches, it chooses a model by movement type. Both NF-e
        /// entry and exit give NotaFiscalEletronica, and any type not listed gives CupomFiscal.
        /// </summary>
        private static ModeloDocumentoFiscal ValidarModelo(
            DocumentoFiscalConversao documentoFiscalConversao)
        {
            var modeloDocumentoFiscal = ModelosDocumentoFiscal.Dados
                .FirstOrDefault(m => m.Modelo == documentoFiscalConversao.Modelo);
            
            if (modeloDocumentoFiscal != null)
            {
                return modeloDocumentoFiscal;
            }

            switch (documentoFiscalConversao.TipoMovimentacao)
            {
                case TipoMovimentacao.NotaFiscalCompra:
                    return new NotaFiscal();
                case TipoMovimentacao.NotaFiscalEletronicaEntrada:
                    return new NotaFiscalEletronica();
                case TipoMovimentacao.NotaFiscalServico:
                    return new NotaFiscalPrestacaoServico();
                case TipoMovimentacao.NotaManual:
                    return new NotaFiscalAvulsa();
                case TipoMovimentacao.NotaFiscalEletronicaSaida:
                    return new NotaFiscalEletronica();
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                    return new NotaFiscalConsumidorEletronica();
                case TipoMovimentacao.CupomFiscalEletronico:
                    return new CupomFiscalEletronico();
                default:
                    return new CupomFiscal();
            }
        }
        #endregion
    }
}
