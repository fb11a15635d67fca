/*
 * Turns fiscal-document domain events into PAF-ECF registry records and saves them through the
 * registry repositories, and stamps fuel-dispensing records with the number of the note that
 * references them. When a document is completed, one handler runs up to four steps in a fixed
 * order: A2 records per payment installment, the fuel-record update, J1/J2 records for non-PDV
 * documents, and, if the event carries a cupom, R04/R05/R07 records. The cancellation handlers
 * reuse the same builders: some rebuild the A2 or R groups from the document's current state, and
 * others update an R04 or J1 that was already stored. Each builder reads only the document passed
 * in, and the injected repositories are the only state the class keeps.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Each Handle method builds record objects in memory and hands them straight to a repository;
    /// nothing is kept between events.
    /// </summary>
    [DoNotVirtualize]
    public class RegistrosPafEcfHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouCupomFiscalEvent>, IDomainEventHandler<CancelouUltimoCupomFiscalEvent>
        , IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        /// <summary>
        /// The registry write repository receives every new A2, J and R record, and also the
        /// in-place updates to R04 and J1.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        /// <summary>
        /// Used only to find the stored J1 of a cancelled document.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryBaseWrite<RegistroAbastecimento> _abastecimentoRepositoryWrite;

        public RegistrosPafEcfHandler(IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IRepositoryBaseWrite<RegistroAbastecimento> abastecimentoRepositoryWrite)
        {
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _abastecimentoRepositoryWrite = abastecimentoRepositoryWrite;
        }

        /// <summary>
        /// Each step decides for itself whether it applies and returns early if not, so one
        /// document can produce A2 records, J records and R records together. The R group depends
        /// on the event's CupomFiscal property, not on the entity's type.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // The as cast yields null for any entity that is not a DocumentoFiscal, and such
            // events are ignored.
            var movimentacao = domainEvent.Entity as DocumentoFiscal;

            if (movimentacao == null)
                return;

            AtualizarRegistroPafEcfParaSaidas(movimentacao);
            AtualizarAbastecimento(movimentacao);
            CriarRegistroRegistrosPafEcfParaEntradas(movimentacao);

            // With no cupom on the event, no R04/R05/R07 records are written for this completion.
            if (domainEvent.CupomFiscal.IsNull())
                return;

            CriarRegistroRegistrosPafEcfParaSaidasPdv((CupomFiscal)domainEvent.CupomFiscal);
        }

        /// <summary>
        /// Builds one A2 record per payment installment. It is also called from the cancellation
        /// handlers, where Situacao is then Cancelado and the new records carry the cancellation
        /// flag.
        /// </summary>
        private void AtualizarRegistroPafEcfParaSaidas(DocumentoFiscal movimentacao)
        {
            var dados = new
            {
                movimentacao
            };

            // Documents that do not implement IMovimentacaoSaida get no A2 records.
            if (!(dados.movimentacao is IMovimentacaoSaida))
                return;

            // The date is truncated to its date part, so installments of one document share a
            // date. Example: installments of 30 and 70 give two A2 records on the same day, with
            // the same document type and values 30 and 70. The type is Ecf for CupomFiscal or
            // NotaFiscalConsumidorEletronica and Nfce for any other document.
            var registrosPafEcf = ((IPagamentoRecebimento)dados.movimentacao.PagamentoRecebimento).Parcelas
                .Select(parcela => new RegistroPafEcf(RegistroA2.Criar()
                        .ComData(dados.movimentacao.ObterDataEfetivacao().Date)
                        .ComTipoDocumento(dados.movimentacao is CupomFiscal ||
                                          dados.movimentacao is NotaFiscalConsumidorEletronica
                            ? TipoDeDocumento.Ecf
                            : TipoDeDocumento.Nfce)
                        .ComMeioPagamento(parcela.EspeciePagamento.Descricao)
                        .ComValor(parcela.Valor)
                        .ComCancelamento(dados.movimentacao.Situacao is Cancelado),
                    dados.movimentacao.ObterDataEfetivacao().Date,
                    dados.movimentacao.EmpresaReferencia,
                    default(ObjectId)));

            // The Select is deferred, so the records are only built when Salvar enumerates the
            // sequence.
            _registroPafEcfRepositoryWrite.Salvar(registrosPafEcf);
        }

        /// <summary>
        /// Copies the document number into the fuel-dispensing records linked to its fuel items.
        /// This applies only to documents that reference at least one cupom.
        /// </summary>
        private void AtualizarAbastecimento(DocumentoFiscal movimentacao)
        {
            var dados = new
            {
                movimentacao
            };

            // ToListEmptyWhenNull lets a null reference collection count as empty instead of
            // failing.
            if (!dados.movimentacao.MovimentacoesReferenciadas.ToListEmptyWhenNull().OfType<CupomFiscalReferenciado>().ToListEmptyWhenNull().Any())
                return;

            // The list holds the AbastecimentoReferencia of each fuel item, so non-fuel items
            // contribute nothing.
            var notasFiscaisReferenciadas = dados.movimentacao.ItensBase
                .OfType<ItemDocumentoFiscalSaidaCombustivel>()
                .Select(x => x.AbastecimentoReferencia).ToListEmptyWhenNull();

            if (!notasFiscaisReferenciadas.Any())
                return;

            // Loads every RegistroAbastecimento whose Abastecimento.Id is in the collected
            // references.
            var registroAbastecimentos = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, notasFiscaisReferenciadas);

            // Each loaded record is stamped with the document's Numero, and all of them are sent
            // to Update together.
            _abastecimentoRepositoryWrite.Update(registroAbastecimentos
                .Select((RegistroAbastecimento a) => (RegistroAbastecimento)a.RegistrarNumeroNotaFiscal(dados.movimentacao.Numero)));
        }

        /// <summary>
        /// Picks the J document type from the runtime type of the document. CupomFiscal and
        /// NotaFiscalCompra produce no J records at all. Cases are tested from top to bottom, so a
        /// document matching more than one pattern takes the first match.
        /// </summary>
        private void CriarRegistroRegistrosPafEcfParaEntradas(DocumentoFiscal movimentacao)
        {
            TipoDocumentoRegistroJ tipo;
            switch (movimentacao)
            {
                case CupomFiscal _:
                case NotaFiscalCompra _:
                    return;
                case NotaFiscalConsumidorEletronica _:
                    tipo = TipoDocumentoRegistroJ.Nfce;
                    break;
                case NotaFiscalEletronica _:
                    tipo = TipoDocumentoRegistroJ.Nfe;
                    break;
                default:
                    tipo = TipoDocumentoRegistroJ.Outros;
                    break;
            }

            // The J1 header comes first in the list, followed by the J2 item records.
            var registroPafEcf = new List<RegistroPafEcf> { (RegistroPafEcf)CriarRegistroJ(movimentacao, tipo) };
            registroPafEcf.AddRange(CriarRegistroRegistrosPafParaMovimentacoesSaidas(movimentacao, tipo));

            _registroPafEcfRepositoryWrite.Salvar(registroPafEcf);
        }

        /// <summary>
        /// Builds the J1 header from the document totals and the party's name and CPF/CNPJ. The
        /// access key is read only when the document converts to IDocumentoFiscalEletronico, and
        /// otherwise it is null. The last argument is 9 for a document emitted in contingency and 1
        /// otherwise.
        /// </summary>
        private RegistroJ CriarRegistroJ(DocumentoFiscal movimentacao, TipoDocumentoRegistroJ tipo)
        {
            var registroJ1 = new RegistroJ1(
                movimentacao.ObterDataEfetivacao(),
                movimentacao.Empresa.Cnpj,
                movimentacao.TotalBruto,
                movimentacao.TotalDescontoProporcional,
                movimentacao.TotalOutrasDespesasProporcional,
                movimentacao.Total,
                movimentacao.Situacao is Cancelado ? IndicadorDeCancelamento.Sim : IndicadorDeCancelamento.Nao,
                movimentacao.Pessoa.Nome,
                movimentacao.Pessoa.CpfCnpj,
                movimentacao.Numero,
                movimentacao.Serie,
                HelperObject.To<IDocumentoFiscalEletronico>(movimentacao)?.ChaveAcesso,
                tipo,
                movimentacao.EmitidaEmContingencia ? 9 : 1);

            return CriarRegistroJ(registroJ1, movimentacao);
        }

        /// <summary>
        /// Builds one J2 per item. For NFC-e, items are included only when the document was emitted
        /// in contingency, and for every other type they are always included. Example: a normal
        /// NFC-e gives no J2 records, an NFC-e in contingency gives one per item, and an NF-e
        /// always gives one per item.
        /// </summary>
        private IEnumerable<RegistroJ> CriarRegistroRegistrosPafParaMovimentacoesSaidas(DocumentoFiscal movimentacao,
            TipoDocumentoRegistroJ tipo)
        {
            var itens = Enumerable.Empty<IItem>();
            if ((tipo == TipoDocumentoRegistroJ.Nfce && movimentacao.EmitidaEmContingencia) || tipo != TipoDocumentoRegistroJ.Nfce)
            {
                itens = movimentacao.Itens;
            }

            // When an item does not convert to Item, the decimal places default to 3 for quantity
            // and 2 for unit price.
            return
                itens
                .Select(item => new RegistroJ2(
                    item.DataHora,
                    movimentacao.Empresa.Cnpj,
                    item.Numero,
                    item.ProdutoServico.CodigoInterno,
                    item.ProdutoServico.Descricao,
                    item.Quantidade,
                    item.ProdutoServico.UnidadeMedida.Sigla,
                    item.PrecoUnitario,
                    item.DescontoDigitado,
                    item.OutrasDespesasDigitado,
                    item.TotalLiquido,
                    TotalizadorParcial.ObterTotalizadorParcialParaRegistroJ2(item),
                    HelperObject.To<Item>(item)?.DecimaisQuantidade ?? 3,
                    HelperObject.To<Item>(item)?.DecimaisPrecoUnitario ?? 2,
                    movimentacao.Numero,
                    movimentacao.Serie,
                    HelperObject.To<IDocumentoFiscalEletronico>(movimentacao)?.ChaveAcesso,
                    tipo))
                .Select(registroJ2 => CriarRegistroJ(registroJ2, movimentacao));
        }

        /// <summary>
        /// Stores the document Id in each J record. That Id is what PorMovimentacaoRegistroJ later
        /// uses to find the J1 of a cancelled document.
        /// </summary>
        private RegistroJ CriarRegistroJ(IRegistroPafEcf registroPafEcf, DocumentoFiscal movimentacao)
        {
            return new RegistroJ(registroPafEcf, movimentacao.Id, movimentacao.ObterDataEfetivacao(), movimentacao.EmpresaReferencia, default(ObjectId));
        }

        /// <summary>
        /// Saves R04 first, then one R05 per item, then one R07 per payment, all in one Salvar
        /// call. Both lists are built before R04 is created.
        /// </summary>
        private void CriarRegistroRegistrosPafEcfParaSaidasPdv(CupomFiscal cupomFiscal)
        {
            var registroR05 = CriarRegistrosR05(cupomFiscal).ToListEmptyWhenNull();
            var registroR07 = CriarRegistrosR07(cupomFiscal).ToListEmptyWhenNull();

            var registrosPafEcf = new List<RegistroPafEcf> { CriarRegistroR04(cupomFiscal) };

            if (registroR05.Any())
                registrosPafEcf.AddRange(registroR05);

            if (registroR07.Any())
                registrosPafEcf.AddRange(registroR07);

            _registroPafEcfRepositoryWrite.Salvar(registrosPafEcf);
        }

        /// <summary>
        /// The cancellation flag mirrors Situacao. The last argument is true only for a cancelled
        /// cupom with no payments: a cancelled cupom with payments gives false, and an active cupom
        /// always gives false.
        /// </summary>
        private RegistroR CriarRegistroR04(CupomFiscal cupomFiscal)
        {
            var registroR04 = new RegistroR04(
                cupomFiscal.NumeroFabricacao,
                cupomFiscal.MFAdicional,
                cupomFiscal.ModeloEcf,
                cupomFiscal.NumeroUsuario,
                cupomFiscal.Ccf,
                cupomFiscal.Coo,
                cupomFiscal.DataInicioEmissao,
                cupomFiscal.SubTotalR,
                cupomFiscal.DescontoR,
                cupomFiscal.TotalOutrasDespesasAplicado,
                cupomFiscal.TotalR,
                cupomFiscal.Situacao is Cancelado,
                cupomFiscal.Pessoa.Nome,
                cupomFiscal.Pessoa.CpfCnpj,
                cupomFiscal.Situacao is Cancelado && !cupomFiscal.Pagamentos.ToListEmptyWhenNull().Any());

            // Wraps the R04 with the cupom's date and company so it is filed the same way as the
            // R05 and R07 records.
            return CriarRegistroR(registroR04, cupomFiscal);
        }

        /// <summary>
        /// One R07 per payment, each carrying the cupom's ECF identification, its COO/CCF/GNF
        /// numbers and the payment type and value. A null payment list gives no R07 records.
        /// </summary>
        private IEnumerable<RegistroR> CriarRegistrosR07(CupomFiscal cupomFiscal)
        {
            return cupomFiscal.Pagamentos.ToListEmptyWhenNull()
                .Select(
                    itemPagamentoCupomFiscal =>
                        new RegistroR07(
                            numeroFabricacao: cupomFiscal.NumeroFabricacao,
                            mfAdicional: cupomFiscal.MFAdicional,
                            modeloEcf: cupomFiscal.ModeloEcf,
                            caixa: cupomFiscal.NumeroUsuario,
                            coo: cupomFiscal.Coo,
                            ccf: cupomFiscal.Ccf,
                            gnfCcd: cupomFiscal.GnfCcd,
                            meioPagamento: itemPagamentoCupomFiscal.EspeciePagamento.Descricao,
                            valor: itemPagamentoCupomFiscal.Valor
                        ))
                .Select(registroR07 => CriarRegistroR(registroR07, cupomFiscal));
        }

        /// <summary>
        /// One R05 per entry in ItensCupomFiscal. The product code is the string form of
        /// ProdutoServicoEmpresaReferencia, and the truncation and own-production indicators come
        /// from the product.
        /// </summary>
        private IEnumerable<RegistroR> CriarRegistrosR05(CupomFiscal cupomFiscal)
        {
            return cupomFiscal.ItensCupomFiscal
                .Select(
                    item =>
                        new RegistroR05(
                            numeroFabricacao: cupomFiscal.NumeroFabricacao,
                            mfAdicional: cupomFiscal.MFAdicional,
                            modeloEcf: cupomFiscal.ModeloEcf,
                            caixa: cupomFiscal.NumeroUsuario,
                            coo: cupomFiscal.Coo,
                            ccf: cupomFiscal.Ccf,
                            numeroItem: item.Numero,
                            codigoProduto: item.ProdutoServicoEmpresaReferencia.ToString(),
                            codigoInternoProdutoBase: item.ProdutoServico.CodigoInterno,
                            descricaoProdutoBase: item.ProdutoServico.Descricao,
                            quantidade: item.Quantidade,
                            codigoUnidadeMedidaProduto: item.ProdutoServico.UnidadeMedida.Sigla,
                            precoUnitarioBruto: item.PrecoUnitario,
                            precoUnitarioLiquido: item.DescontoDigitado,
                            descontoItem: item.OutrasDespesasDigitado,
                            totalLiquidoItem: item.TotalR,
                            aliquotaIndice: item.IndiceAliquotaEcf,
                            tipoTributacao: item.Tributacao,
                            aliquotaItem: item.Aliquota,
                            itemCancelado: item.Cancelado,
                            codigoTotalizadorParcial: item.ProdutoServico.IndicadorArredondamentoTruncamento.Indicador,
                            indicadorProdutoPropriaImpressoraFiscal: item.ProdutoServico.IndicadorProducaoPropriaTerceiro.Indicador,
                            casasDecimaisQuantidade: item.DecimaisQuantidade,
                            casasDecimaisPrecoUnitario: item.DecimaisPrecoUnitario
                            ))
                .Select(registroR05 => CriarRegistroR(registroR05, cupomFiscal));
        }

        /// <summary>
        /// R records are dated with the cupom's DataMovimento, while J records use the completion
        /// date.
        /// </summary>
        private RegistroR CriarRegistroR(IRegistroPafEcf registroPafEcf, CupomFiscal cupomFiscal)
        {
            return new RegistroR(registroPafEcf, cupomFiscal.DataMovimento, cupomFiscal.EmpresaReferencia, default(ObjectId));
        }

        /// <summary>
        /// Writes a new R04/R05/R07 group built from the cancelled cupom's current state. No A2 or
        /// J records are touched here. The direct cast throws InvalidCastException if the value is
        /// not a CupomFiscal.
        /// </summary>
        public void Handle(CancelouCupomFiscalEvent domainEvent)
        {
            CriarRegistroRegistrosPafEcfParaSaidasPdv((CupomFiscal)domainEvent.CupomFiscal);
        }

        /// <summary>
        /// A2 records are rebuilt, so they carry the cancellation flag if the cupom implements
        /// IMovimentacaoSaida. The stored R04 is then replaced through AtualizarRegistroR04, and no
        /// new R05 or R07 records are written.
        /// </summary>
        public void Handle(CancelouUltimoCupomFiscalEvent domainEvent)
        {
            AtualizarRegistroPafEcfParaSaidas((DocumentoFiscal)domainEvent.CupomFiscal);
            _registroPafEcfRepositoryWrite.AtualizarRegistroR04(CriarRegistroR04((CupomFiscal)domainEvent.CupomFiscal));
        }

        /// <summary>
        /// Handles cancellation of documents other than cupons, which return early because they go
        /// through the cupom-specific events. It writes new A2 records marked cancelled and flags
        /// the stored J1.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            var movimentacao = domainEvent.Entity as DocumentoFiscal;

            if (movimentacao == null) return;

            if (HelperObject.Is<CupomFiscal>(domainEvent.Entity))
                return;

            AtualizarRegistroPafEcfParaSaidas(movimentacao);
            AtualizarRegistroAssociadoAMovimentacaoCancelada(movimentacao);
        }

        /// <summary>
        /// Finds the J1 by record type, company and document Id. It returns without change when
        /// nothing matches or the result is not a RegistroJ.
        /// </summary>
        private void AtualizarRegistroAssociadoAMovimentacaoCancelada(Movimentacao movimentacao)
        {
            var registroJMovimentacaoCancelada =
                _registroPafEcfRepositoryRead.ObterRegistroPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications
                    .PorTipoRegistro<RegistroJ1>()
                    .PorEmpresa(movimentacao.EmpresaReferencia)
                    .PorMovimentacaoRegistroJ(movimentacao.Id)) as RegistroJ;

            if (registroJMovimentacaoCancelada.IsNull())
                return;

            // Only the J1 header gets the cancellation indicator; the J2 item records of the same
            // document are left as they were.
            registroJMovimentacaoCancelada = (RegistroJ) registroJMovimentacaoCancelada.AtualizarIndicadorCancelamento(
                IndicadorDeCancelamento.Sim);

            _registroPafEcfRepositoryWrite.Atualizar(registroJMovimentacaoCancelada);
        }
    }
}
