/*
 * Copies data from domain movimentações (sales, manual, service, export and electronic fiscal
 * documents, DAVs and payment interfaces) into MovimentacaoDto or
 * MovimentacaoGestaoEmpresarialDto. Each method takes a DTO that already exists and one domain
 * object or interface, writes a subset of the DTO's properties, and hands nested objects to other
 * projection classes. Several methods write the same properties, such as ChaveAcesso,
 * ItensPagamentos, IndicadorPresencaComprador, IndicadorOperacao and MovimentacoesReferenciadas.
 * When more than one of them runs on the same DTO, the last call's value is the one kept. Nullable
 * text values are mostly turned into empty strings through ToStringEmptyWhenNull before they are
 * stored.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static partial class MovimentacaoProjection
    {
        /// <summary>
        /// Fills three DTO fields from the same PagamentoRecebimento: its parcels projected as a
        /// DTO collection, plus the payment form and payment type summary texts.
        /// PagamentoRecebimento is dereferenced directly, so the movimentação passed in must have
        /// one. The method is private, so only code inside this partial class reaches it.
        /// </summary>
        private static void ParserPagamentoRecebimento(MovimentacaoDto movimentacaoDto, IMovimentacaoPagamentoRecebimento movimentacaoPagamentoRecebimento)
        {
            movimentacaoDto.PagamentosRecebimentos = PagamentoRecebimentoProjection
                .ProjectedAsCollectionDto(movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas);

            movimentacaoDto.ResumoFormaPagamentoToText = movimentacaoPagamentoRecebimento.PagamentoRecebimento.ObterDescricaoFormaPagamento();

            movimentacaoDto.ResumoEspeciePagamentoToText = movimentacaoPagamentoRecebimento.PagamentoRecebimento.ObterDescricaoEspeciePagamento();
        }

        /// <summary>
        /// Copies the history data of an outgoing electronic invoice. Technician, agreement
        /// (convênio) and seller are projected as person-history snapshots. The method also copies
        /// the price table, the delivery and pickup data, and the government-sale fields. External
        /// order ids and the previous access key are stored as empty strings when null.
        /// </summary>
        public static void ParserMovimentacaoHistorico(MovimentacaoDto movimentacaoDto, NotaFiscalEletronicaSaida notaFiscalEletronicaSaida)
        {
            movimentacaoDto.TecnicoResponsavel = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(notaFiscalEletronicaSaida.Tecnico);
            movimentacaoDto.Convenio = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(notaFiscalEletronicaSaida.Convenio);
            movimentacaoDto.VendedorResponsavel = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(notaFiscalEletronicaSaida.Vendedor);
            movimentacaoDto.TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(notaFiscalEletronicaSaida.TabelaPreco);
            movimentacaoDto.DataHoraPerdaSngpc = notaFiscalEletronicaSaida.DataHoraPerdaSngpc;
            movimentacaoDto.DadosEntrega = DadosEntregaProjection.ProjectedAsDto(notaFiscalEletronicaSaida.DadosEntrega);
            movimentacaoDto.DadosRetirada = DadosRetiradaProjection.ProjectedAsDto(notaFiscalEletronicaSaida.DadosRetirada);
            movimentacaoDto.VendaOrgaoGovernamental = notaFiscalEletronicaSaida.VendaOrgaoGovernamental;
            movimentacaoDto.OrgaoGovernamental = notaFiscalEletronicaSaida.OrgaoGovernamental;
            movimentacaoDto.PercentualReducaoAliquota = notaFiscalEletronicaSaida.PercentualReducaoAliquota;
            movimentacaoDto.TipoOperacaoEnteGovernamental = notaFiscalEletronicaSaida.TipoOperacaoEnteGovernamental;
            movimentacaoDto.IdPedidoShopee = notaFiscalEletronicaSaida.IdPedidoShopee.ToStringEmptyWhenNull();
            movimentacaoDto.IdPedidoMercadoLivre = notaFiscalEletronicaSaida.IdPedidoMercadoLivre.ToStringEmptyWhenNull();
            movimentacaoDto.ChaveAcessoDocumentoAnteriorGovernamental = notaFiscalEletronicaSaida.ChaveAcessoDocumentoAnteriorGovernamental.ToStringEmptyWhenNull();
            movimentacaoDto.TipoOperacaoEnteGovernamental = notaFiscalEletronicaSaida.TipoOperacaoEnteGovernamental;
        }

        /// <summary>
        /// Export-specific data: the departure state is projected through UFProjection, and the
        /// boarding and dispatch locations become empty strings when absent.
        /// </summary>
        public static void ParserMovimentacaoExportacao(MovimentacaoDto movimentacaoDto, NotaFiscalEletronicaSaidaExportacao notaFiscalEletronicaSaidaExportacao)
        {
            movimentacaoDto.UfSaidaPais = UFProjection.ProjectedAsDto(notaFiscalEletronicaSaidaExportacao.UfSaidaPais);
            movimentacaoDto.LocalEmbarque = notaFiscalEletronicaSaidaExportacao.LocalEmbarque.ToStringEmptyWhenNull();
            movimentacaoDto.LocalDespacho = notaFiscalEletronicaSaidaExportacao.LocalDespacho.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Service-invoice projection. It copies execution date, access key, computed deductions,
        /// referenced movimentações, and the work, property and event blocks through their own
        /// projections. It also copies the government-sale and operation-type fields.
        /// </summary>
        public static void ParserMovimentacaoServico(MovimentacaoDto movimentacaoDto, NotaFiscalServico notaFiscalServico)
        {
            movimentacaoDto.DataHoraExecucao = notaFiscalServico.DataHoraExecucao;
            movimentacaoDto.ChaveAcesso = notaFiscalServico.ChaveAcesso.ToStringEmptyWhenNull();
            movimentacaoDto.MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.
              ProjectedAsCollectionDto(notaFiscalServico.MovimentacoesReferenciadas);
            movimentacaoDto.TotalDeducoesServicosCalculado = notaFiscalServico.TotalDeducoesServicosCalculado;
            movimentacaoDto.GestaoContratoReferencia =
                notaFiscalServico.GestaoContratoReferencia.ToStringEmptyWhenDefault();
            movimentacaoDto.MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.
                ProjectedAsCollectionDto(notaFiscalServico.MovimentacoesReferenciadas);
            movimentacaoDto.DadosObra = DadosObraProjection.ProjectedAsDto(notaFiscalServico.DadosObra);
            movimentacaoDto.DadosImovel = DadosImovelProjection.ProjectedAsDto(notaFiscalServico.DadosImovel);
            movimentacaoDto.DadosEvento = DadosEventoProjection.ProjectedAsDto(notaFiscalServico.DadosEvento);
            movimentacaoDto.VendaGovernamental = notaFiscalServico.VendaGovernamental;
            // A stored Nenhum is shown as Federal, so this DTO field never holds Nenhum here. For
            // example, Nenhum becomes Federal, while any other stored value passes through
            // unchanged.
            movimentacaoDto.OrgaoGovernamental = notaFiscalServico.OrgaoGovernamental == OrgaoGovernamental.Nenhum ? OrgaoGovernamental.Federal : notaFiscalServico.OrgaoGovernamental;
            // Same fallback pattern as the line above: Nenhuma becomes OperacaoComBens, and every
            // other operation type is copied as is.
            movimentacaoDto.TipoOperacao = notaFiscalServico.TipoOperacao == TiposOperacao.Nenhuma ? TiposOperacao.OperacaoComBens : notaFiscalServico.TipoOperacao;
            movimentacaoDto.DocumentosFiscaisReferenciados = DocumentoFiscalReferenciadoProjection.ProjectedAsCollectionDto(notaFiscalServico.DocumentosFiscaisReferenciados);
            // Only Exercicio_Incompleto is replaced, by Em_Domicilio. Every other service mode,
            // including Em_Domicilio itself, passes through.
            movimentacaoDto.TipoModoPrestacao = notaFiscalServico.TipoModoPrestacao == TiposModoPrestacao.Exercicio_Incompleto ? TiposModoPrestacao.Em_Domicilio : notaFiscalServico.TipoModoPrestacao;
            movimentacaoDto.TipoVinculoPrestacao = notaFiscalServico.TipoVinculoPrestacao == TiposVinculoPrestacao.Nenhuma ? TiposVinculoPrestacao.Nenhuma : notaFiscalServico.TipoVinculoPrestacao;
            movimentacaoDto.TipoFomentoPrestador = notaFiscalServico.TipoFomentoPrestador == TiposFomentoPrestador.Nenhuma ? TiposFomentoPrestador.Nenhuma : notaFiscalServico.TipoFomentoPrestador;
            movimentacaoDto.TipoFomentoTomador = notaFiscalServico.TipoFomentoTomador == TiposFomentoTomador.Nenhuma ? TiposFomentoTomador.Nenhuma : notaFiscalServico.TipoFomentoTomador;
            movimentacaoDto.TipoMovimentacaoBens = notaFiscalServico.TipoMovimentacaoBens == TiposMovimentacaoBens.Nenhuma ? TiposMovimentacaoBens.Nenhuma : notaFiscalServico.TipoMovimentacaoBens;
            movimentacaoDto.TipoMdic = notaFiscalServico.TipoMdic == TiposMdic.Nenhuma ? TiposMdic.Nenhuma : notaFiscalServico.TipoMdic;
        }

        /// <summary>
        /// Copies the electronic coupon fields as strings, with empty strings in place of nulls.
        /// These are the device manufacturing number, the access key, the authorized XML and the
        /// cancellation XML, along with the pharmacy-portal operator and authorization number.
        /// </summary>
        public static void ParserMovimentacaoCupomFiscalEletronico(MovimentacaoDto movimentacaoDto, CupomFiscalEletronico cfe)
        {
            movimentacaoDto.NumeroFabricacaoSat = cfe.NumeroFabricacaoSat.ToStringEmptyWhenNull();
            movimentacaoDto.ChaveAcesso = cfe.ChaveAcesso.ToStringEmptyWhenNull();
            movimentacaoDto.XmlTextoAutorizadoSat = cfe.XmlTexto.ToStringEmptyWhenNull();
            movimentacaoDto.XmlTextoCanceladoSat = cfe.XmlTextoCancelamento.ToStringEmptyWhenNull();
            movimentacaoDto.OperadoraPortalDrograria = cfe.OperadoraPortalDrogaria.ToStringEmptyWhenNull();
            movimentacaoDto.NumeroAutorizacaoPortalDrograria = cfe.NumeroAutorizacaoPortalDrograria.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Manual invoice: seller snapshot, price table, referenced movimentações and operation
        /// nature.
        /// </summary>
        public static void ParserMovimentacaoManual(MovimentacaoDto movimentacaoDto, NotaFiscalManual notaManual)
        {
            movimentacaoDto.VendedorResponsavel = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(notaManual.Vendedor);
            movimentacaoDto.TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(notaManual.TabelaPreco);
            movimentacaoDto.MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.
                ProjectedAsCollectionDto(notaManual.MovimentacoesReferenciadas);
            // When the note has no operation nature, the DTO gets the entry of the static
            // NaturezasOperacao.Dados list whose Codigo is 23. If that list has no such entry,
            // FirstOrDefault yields null and null is what gets projected.
            movimentacaoDto.NaturezaOperacao =
                    notaManual.NaturezaOperacao != null
                    ? NaturezaOperacaoProjection.ProjectedAsDto(notaManual.NaturezaOperacao)
                    : NaturezaOperacaoProjection.ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23));
        }

        /// <summary>
        /// Sale record fields: observation, agreement snapshot, freight (stored as TotalFrete),
        /// cashback use and amount, and the payment items.
        /// </summary>
        public static void ParserMovimentacaoVenda(MovimentacaoDto movimentacaoDto, RegistroVenda registroVenda)
        {
            movimentacaoDto.Observacao = registroVenda.Observacao;
            movimentacaoDto.Convenio = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(registroVenda.Convenio);
            movimentacaoDto.TotalFrete = registroVenda.Frete;
            movimentacaoDto.UtilizouCashback = registroVenda.UtilizouCashback;
            movimentacaoDto.ValorCashbackUtilizado = registroVenda.ValorCashbackUtilizado;
            movimentacaoDto.ItensPagamentos = ItemPagamentoProjection.ProjectedAsCollectionDto(registroVenda.Pagamentos);
        }

        public static void ParserBaseEfetivacao(MovimentacaoDto movimentacaoDto, IMovimentacaoEfetivacao x)
        {
            // The guard skips the assignment when there is no PagamentoRecebimento or it has no
            // parcels. In that case TemBoleto keeps whatever value the DTO already had; it is not
            // forced to false.
            if (x.PagamentoRecebimento != null && x.PagamentoRecebimento.Parcelas.Any())
            {
                // True as soon as any parcel is a ParcelaRecebimentoBoleto. Parcels [card, boleto]
                // give true, and [card] alone gives false.
                movimentacaoDto.TemBoleto = x.PagamentoRecebimento.Parcelas.Any(p => p is ParcelaRecebimentoBoleto);
            }
        }

        /// <summary>
        /// Copies the DAV's e-commerce and marketplace order ids, sets the partial-import
        /// quantities on item DTOs, and projects the referenced movimentações.
        /// </summary>
        public static void ParserMovimentacaoDav(MovimentacaoDto movimentacaoDto, DocumentoAuxiliarVenda dav)
        {
            movimentacaoDto.NumeroPedidoEcommerce = dav.NumeroPedidoEcommerce.ToStringEmptyWhenNull();
            movimentacaoDto.IdPedidoMercadoLivre = dav.IdPedidoMercadoLivre.ToStringEmptyWhenNull();
            movimentacaoDto.IdPedidoShopee = dav.IdPedidoShopee.ToStringEmptyWhenNull();

            // Reads movimentacaoDto.Itens, so the DTO's items must be projected before this method
            // runs. Each domain item is matched to a DTO item by Numero.
            foreach (var item in dav.Itens)
            {
                var itemDto = movimentacaoDto.Itens.FirstOrDefault(x => x.Numero.Equals(item.Numero));
                // A domain item with no DTO item of the same Numero is skipped. With duplicate
                // numbers, only the first DTO item found is updated.
                if (!itemDto.IsNull())
                {
                    var itemImportacaoParcial = dav.ObterItemImportacaoParcial(item);

                    // When ObterItemImportacaoParcial finds no partial-import record, the quantity
                    // is 0. A record with QuantidadeImportada 3 gives 3.
                    itemDto.QuantidadeImportadaImportacaoParcial = itemImportacaoParcial != null ? itemImportacaoParcial.QuantidadeImportada : 0;
                }
            }

            movimentacaoDto.MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.
              ProjectedAsCollectionDto(dav.MovimentacoesReferenciadas);
        }

        /// <summary>
        /// Only carries the flag that marks the movimentação as a mobile sale.
        /// </summary>
        public static void ParserMovimentacaoPedidoMobile(MovimentacaoDto movimentacaoDto, IMovimentacaoPedidoMobile x)
        {
            movimentacaoDto.IsVendaMobile = x.IsVendaMobile;
        }

        /// <summary>
        /// Consumer electronic invoice (NFC-e) fields. These are payment items, the contingency
        /// control as text, the pharmacy-portal operator and authorization, the buyer-presence
        /// indicator and the financial item. ItensPagamentos and IndicadorPresencaComprador are
        /// also written by other methods here.
        /// </summary>
        public static void ParserMovimentacaoNfce(MovimentacaoDto movimentacaoDto, NotaFiscalConsumidorEletronica nfce)
        {
            movimentacaoDto.ItensPagamentos = ItemPagamentoProjection.ProjectedAsCollectionDto(nfce.ItensPagamentos);
            movimentacaoDto.ControleContingencia = nfce.ControleContingencia.ToStringOrEmpty();
            movimentacaoDto.OperadoraPortalDrograria = nfce.OperadoraPortalDrogaria.ToStringEmptyWhenNull();
            movimentacaoDto.NumeroAutorizacaoPortalDrograria = nfce.NumeroAutorizacaoPortalDrogaria.ToStringEmptyWhenNull();
            movimentacaoDto.IndicadorPresencaComprador =
                    CodigoDescricaoProjection.ProjectedAsDto(nfce.IndicadorPresencaComprador);
            movimentacaoDto.MovimentacaoItemFinanceiro = nfce.MovimentacaoItemFinanceiro;
        }

        public static void ParseMovimentacaoPagamento(MovimentacaoDto movimentacaoDto, IMovimentacaoPagamento x)
        {
            // The change amount is computed by the domain object through ObterValorTroco; this
            // method only stores the result.
            movimentacaoDto.Troco = x.ObterValorTroco();
        }

        public static void ParserMovimentacaoIndicadorOperacaoConsumidorFinal(MovimentacaoDto movimentacaoDto,
            IMovimentacaoIndicadorOperacaoConsumidorFinal documentoFiscalEletronico)
        {
            // ParserMovimentacaoDocumentoFiscalEletronico also writes IndicadorOperacao, so
            // whichever of the two runs last decides the value.
            movimentacaoDto.IndicadorOperacao = CodigoDescricaoProjection.ProjectedAsDto(documentoFiscalEletronico.IndicadorOperacaoConsumidorFinal);
        }

        public static void ParserMovimentacaoIndicadorPresencaComprador(MovimentacaoDto movimentacaoDto,
            IMovimentacaoIndicadorPresencaComprador documentoFiscalEletronico)
        {
            // IndicadorPresencaComprador is also written by the NFC-e and electronic-document
            // methods; the last call wins.
            movimentacaoDto.IndicadorPresencaComprador = CodigoDescricaoProjection.ProjectedAsDto(documentoFiscalEletronico.IndicadorPresencaComprador);
        }

        /// <summary>
        /// Common electronic fiscal document data, including the access key. It also copies the
        /// DANFE orientation and the presence and operation indicators, each projected as
        /// code-description pairs. Other copied data include the substitute taxpayer's state
        /// registration, the CPF/CNPJ list authorized to fetch the XML, and the referenced
        /// documents. The import and approximate tax totals, the notes and the MD5 are copied too.
        /// </summary>
        public static void ParserMovimentacaoDocumentoFiscalEletronico(MovimentacaoDto movimentacaoDto,
            DocumentoFiscalEletronico documentoFiscalEletronico)
        {
            movimentacaoDto.ChaveAcesso = documentoFiscalEletronico.ChaveAcesso.ToStringEmptyWhenNull();
            movimentacaoDto.OrientacaoDanfe = CodigoDescricaoProjection.ProjectedAsDto(documentoFiscalEletronico.OrientacaoDanfe);
            movimentacaoDto.IndicadorPresencaComprador = CodigoDescricaoProjection.ProjectedAsDto(documentoFiscalEletronico.IndicadorPresencaComprador);
            movimentacaoDto.IeSubstitutoTributario = documentoFiscalEletronico.IeSubstitutoTributario.ToStringEmptyWhenNull();
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = documentoFiscalEletronico.ListaCpfCnpjAutorizacaoObterXmlDaNfe.ToListEmptyWhenNull();
            movimentacaoDto.DocumentosFiscaisReferenciados = DocumentoFiscalReferenciadoProjection.ProjectedAsCollectionDto(documentoFiscalEletronico.DocumentosFiscaisReferenciados);
            movimentacaoDto.TotalImpostoImportacao = documentoFiscalEletronico.TotalImpostoImportacao;
            movimentacaoDto.TotalAproximadoDosImpostos = documentoFiscalEletronico.TotalAproximadoImpostos;
            movimentacaoDto.IndicadorOperacao = CodigoDescricaoProjection.ProjectedAsDto(documentoFiscalEletronico.IndicadorOperacaoConsumidorFinal);
            movimentacaoDto.ObservacaoInteresseFisco = documentoFiscalEletronico.ObservacaoInteresseFisco.ToStringEmptyWhenNull();
            movimentacaoDto.ObservacaoCalculo = documentoFiscalEletronico.ObservacaoCalculo.ToStringEmptyWhenNull();
            movimentacaoDto.Md5 = documentoFiscalEletronico.Md5;
            movimentacaoDto.IntermediadorTransacao = IntermediadorTransacaoProjection.ProjectedAsDto(documentoFiscalEletronico.IntermediadorTransacao);
        }

        /// <summary>
        /// Electronic invoice (NF-e) data: expected delivery date, agricultural data, payment items
        /// and the local-operation indicator, each nested value through its own projection.
        /// </summary>
        public static void ParserMovimentacaoNfe(MovimentacaoDto movimentacaoDto, NotaFiscalEletronica x)
        {
            movimentacaoDto.DataPrevisaoEntrega = x.DataPrevisaoEntrega;
            movimentacaoDto.DadosAgropecuarios = DadosAgropecuarioProjection.ProjectedAsDto(x.DadosAgropecuarios);
            movimentacaoDto.ItensPagamentos = ItemPagamentoProjection.ProjectedAsCollectionDto(x.ItensPagamentos);
            movimentacaoDto.IndicadorLocalOperacao = IndicadorLocalOperacaoProjection.ProjectedAsDto(x.IndicadorLocalOperacao);
        }

        public static void ParserMovimentacaoItemPagamento(MovimentacaoDto movimentacaoDto,
            IMovimentacaoItensPagamentos x)
        {
            // Writes ItensPagamentos from the interface alone. The same property is filled by the
            // sale, NFC-e and NF-e methods, so running both overwrites the earlier list.
            movimentacaoDto.ItensPagamentos = ItemPagamentoProjection.ProjectedAsCollectionDto(x.ItensPagamentos);
        }

        public static void ParserMovimentacaoSituacaoDelivery(MovimentacaoDto movimentacaoDto,
            DocumentoAuxiliarVendaDelivery documentoAuxiliarVenda, SituacoesEntrega situacoesEntrega)
        {
            // Looks up, in the given SituacoesEntrega catalog, the DTO whose Codigo equals the
            // DAV's SituacaoEntrega code. If no code matches, SituacaoEntrega is set to null.
            movimentacaoDto.SituacaoEntrega = situacoesEntrega.SituacoesEntregaDto.FirstOrDefault(x => x.Codigo == documentoAuxiliarVenda.SituacaoEntrega);
        }

        /// <summary>
        /// This method and those after it target MovimentacaoGestaoEmpresarialDto, a narrower DTO.
        /// Here the fiscal printer's sequential number is stored as NumeroEcf.
        /// </summary>
        public static void ParserMovimentacaoCf(MovimentacaoGestaoEmpresarialDto movimentacaoDto, CupomFiscal cf)
        {
            movimentacaoDto.NumeroEcf = cf.NumeroSequencialEcf;
        }

        /// <summary>
        /// Fiscal document header and tax totals for the management DTO. These cover the model and
        /// series as text, plus the calculation bases and the ICMS, IBS, CBS, PIS, COFINS and ISS
        /// totals, split into products and services where the domain keeps them apart.
        /// </summary>
        public static void ParserMovimentacaoBase(MovimentacaoGestaoEmpresarialDto movimentacaoDto, DocumentoFiscal documentoFiscal)
        {
            // The model code is read through the nested Modelo object, so documentoFiscal.Modelo
            // must be set; only the innermost value gets the empty-on-null conversion.
            movimentacaoDto.Modelo = documentoFiscal.Modelo.Modelo.ToStringEmptyWhenNull();
            movimentacaoDto.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
            movimentacaoDto.TotalBaseCalculoIcms = documentoFiscal.TotalBaseCalculoIcms;
            movimentacaoDto.TotalBaseCalculoIbsCbs = documentoFiscal.TotalBaseCalculoIbsCbs;
            movimentacaoDto.TotalIcms = documentoFiscal.TotalIcms;
            movimentacaoDto.TotalIbs = documentoFiscal.TotalIbs;
            movimentacaoDto.TotalCbs = documentoFiscal.TotalCbs;
            movimentacaoDto.TotalPisProdutos = documentoFiscal.TotalPisProdutos;
            movimentacaoDto.TotalPisServicos = documentoFiscal.TotalPisServicos;
            movimentacaoDto.TotalCofinsProdutos = documentoFiscal.TotalCofinsProdutos;
            movimentacaoDto.TotalCofinsServicos = documentoFiscal.TotalCofinsServicos;
            movimentacaoDto.TotalBaseCalculoIss = documentoFiscal.TotalBaseCalculoIss;
        }

        public static void ParserMovimentacaoNotaCompra(MovimentacaoGestaoEmpresarialDto movimentacaoDto, NotaFiscalCompra notaCompra)
        {
            // A purchase invoice contributes only its access key, with an empty string when there
            // is none.
            movimentacaoDto.ChaveAcesso = notaCompra.ChaveAcesso.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// An overload of the MovimentacaoDto method with the same name. The compiler picks between
        /// the two by the DTO's declared type, and this version copies only the access key and the
        /// two tax totals.
        /// </summary>
        public static void ParserMovimentacaoDocumentoFiscalEletronico(MovimentacaoGestaoEmpresarialDto movimentacaoDto,
            DocumentoFiscalEletronico documentoFiscalEletronico)
        {
            movimentacaoDto.ChaveAcesso = documentoFiscalEletronico.ChaveAcesso.ToStringEmptyWhenNull();
            movimentacaoDto.TotalImpostoImportacao = documentoFiscalEletronico.TotalImpostoImportacao;
            movimentacaoDto.TotalAproximadoDosImpostos = documentoFiscalEletronico.TotalAproximadoImpostos;
        }

        public static void ParserMovimentacaoNotaServico(MovimentacaoGestaoEmpresarialDto movimentacaoDto, NotaFiscalServico notaFiscalServico)
        {
            // A service invoice contributes only its access key to the management DTO, with an
            // empty string in place of null.
            movimentacaoDto.ChaveAcesso = notaFiscalServico.ChaveAcesso.ToStringEmptyWhenNull();
        }
    }
}
