/*
 * Creates, updates, cancels and deletes commission records (Comissao) in response to domain events
 * about fiscal documents and their installments. When a document is made effective, it gathers
 * per-item commissions, merges them by collaborator, and saves either one record per document or
 * one per installment, depending on the commission type. Later installment events look up the
 * commissions tied to that installment and let Comissao.Efetivar decide what to persist and what
 * to remove. Cancellation events cancel the records tied to a movement or an installment. The only
 * shared state is the three injected repositories.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using ComissaoColaboradorFactory = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Comissoes.ComissaoFactory;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Each Handle overload is one domain event subscription; they do not depend on each other's
    /// call order, but the installment handlers only find records that the document-effective
    /// handler saved earlier.
    /// </summary>
    [DoNotVirtualize]
    public class ComissaoHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<DepoisQuitarParcelaEvent>,
        IDomainEventHandler<DepoisCancelarParcelaEvent>,
        IDomainEventHandler<DepoisEstornarParcelaEvent>,

        IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>
    {
        /// <summary>
        /// Writes go through this repository and lookups through the read repository below; both
        /// are used for the same Comissao collection.
        /// </summary>
        private readonly IRepositoryWrite<Comissao> _comissaoRepositoryWrite;

        private readonly IRepositoryRead<Comissao> _comissaoRepositoryRead;

        /// <summary>
        /// Used only to load the company's person record when stamping a per-document commission.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        #region [ Construtor ]

        public ComissaoHandler(IRepositoryWrite<Comissao> comissaoRepositoryWrite, IRepositoryRead<Comissao> comissaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _comissaoRepositoryWrite = comissaoRepositoryWrite;

            _comissaoRepositoryRead = comissaoRepositoryRead;

            _pessoaRepositoryRead = pessoaRepositoryRead;
        }
        #endregion

        /// <summary>
        /// Builds commission records when a movement becomes effective; the movement's kind and its
        /// nature of operation decide which items contribute.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            IMovimentacaoEfetivacao movimentacaoEfetivacao = domainEvent.Entity;

            // The cast gives null for movements that are not NotaFiscal, so the nota-specific
            // guards and the first three branches are skipped for them.
            var notaFiscal = domainEvent.Entity as NotaFiscal;

            if (notaFiscal.IsNotNull())
            {
                // A nota without a nature of operation or an emission purpose produces no
                // commissions, and the branch conditions below rely on both being present.
                if (notaFiscal.NaturezaOperacao.IsNull() || notaFiscal.FinalidadeEmissaoNfe.IsNull())
                    return;

                // A nota with status code 2 that was emitted in contingency is skipped entirely.
                if (notaFiscal.Situacao.Codigo == 2 && notaFiscal.EmitidaEmContingencia)
                    return;
            }

            if (movimentacaoEfetivacao.IsNull())
                return;

            // Stays null if no branch matches, for example for a NotaFiscalManualPafEcf, which
            // then returns at the null check below.
            List<ItemComissao> comissaoVendedores = null;

            // Sale notas with normal emission take the commission from each item that is not
            // cancelled and whose fiscal operation has GeraComissao set.
            if (notaFiscal.IsNotNull()
                && notaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Venda
                && notaFiscal.FinalidadeEmissaoNfe.Is<NFeNormal>())
            {
                comissaoVendedores = movimentacaoEfetivacao.Itens
                    .OfType<IItemComissao>()
                    .Where(x => !x.Cancelado && x.To<IItemDocumentoAuxiliar>() is IItemDocumentoAuxiliar itemAuxiliar && itemAuxiliar.OperacaoFiscal.GeraComissao)
                    .Select(i => i.ObterComissaoItem())
                    .Where(x => x.IsNotNull())
                    .ToListEmptyWhenNull();
            }
            else if (notaFiscal.IsNotNull()
                && (notaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.DevolucaoVenda
                    || notaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.DevolucaoVendaProdutoRural)
                && notaFiscal.FinalidadeEmissaoNfe.Is<DevolucaoMercadoria>())
            {
                comissaoVendedores = movimentacaoEfetivacao.Itens
                    .OfType<IItemComissaoDevolvida>()
                    .Where(x => !x.Cancelado && x.To<IItemDocumentoAuxiliar>() is IItemDocumentoAuxiliar itemAuxiliar && itemAuxiliar.OperacaoFiscal.GeraComissao)
                    .Select(i => i.ObterComissaoDevolvidaItem())
                    .Where(x => x.IsNotNull())
                    .ToListEmptyWhenNull();
            }
            else if (notaFiscal.IsNotNull()
                && notaFiscal.Tipo == TipoMovimentacao.Entrada
                && notaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.DevolucaoVenda)
            {
                comissaoVendedores = movimentacaoEfetivacao.Itens
                    .OfType<ItemDocumentoFiscalEntradaProdutoDigitado>()
                    .Where(x => !x.Cancelado && x.To<IItemDocumentoAuxiliar>() is IItemDocumentoAuxiliar itemAuxiliar && itemAuxiliar.OperacaoFiscal.GeraComissao)
                    .Select(i => i.ObterComissaoDevolvidaItem())
                    .Where(x => x.IsNotNull())
                    .ToListEmptyWhenNull();
            }
            else if (movimentacaoEfetivacao.IsNot<NotaFiscalManualPafEcf>())
            {
                comissaoVendedores = movimentacaoEfetivacao.Itens
                    .OfType<IItemComissao>()
                    .Where(x => !x.Cancelado && x.To<IItemDocumentoAuxiliar>() is IItemDocumentoAuxiliar itemAuxiliar && itemAuxiliar.OperacaoFiscal.GeraComissao)
                    .Select(i => i.ObterComissaoItem())
                    .Where(x => x.IsNotNull())
                    .ToListEmptyWhenNull();
            }

            if (comissaoVendedores.IsNull() || !comissaoVendedores.Any())
                return;

            // Records are generated from the merged list, so a collaborator gets one record per
            // percentage, type and deduction combination rather than one per item.
            foreach (var comissaoVendedor in ConsolidarComissoes(comissaoVendedores))
            {
                // This is false when the collaborator is not a FisicaHistorico or has no vendor
                // data.
                var somenteComissaoSubsidiada = (comissaoVendedor.Colaborador.To<FisicaHistorico>()?.Vendedor?.SomenteComissaoSubsidiada).GetValueOrDefault();

                // A vendor limited to subsidised commissions is paid only when the movement
                // supports the subsidy flag and has it set. If the movement does not implement the
                // interface, the vendor is paid normally.
                if (somenteComissaoSubsidiada && movimentacaoEfetivacao.Is<IMovimentacaoComissaoSubsidiada>())
                {
                    if (movimentacaoEfetivacao.To<IMovimentacaoComissaoSubsidiada>() is IMovimentacaoComissaoSubsidiada movimentacaoComissaoSubsidiada && movimentacaoComissaoSubsidiada.ComissaoSubsidiada)
                        EfetivarComissao(comissaoVendedor, movimentacaoEfetivacao);

                    continue;
                }

                EfetivarComissao(comissaoVendedor, movimentacaoEfetivacao);
            }
        }

        /// <summary>
        /// Both type checks run independently. TotalVenda adds one record for the whole document,
        /// and ParcelaRecebida adds one per installment but only if installments exist.
        /// </summary>
        private void EfetivarComissao(ItemComissao comissao, IMovimentacaoEfetivacao notaFiscal)
        {
            if (comissao.TipoComissao.Is<TotalVenda>())
                _comissaoRepositoryWrite.Add(GerarComissao(notaFiscal as Movimentacao, comissao));

            if (comissao.TipoComissao.Is<ParcelaRecebida>() && notaFiscal.PagamentoRecebimento.Parcelas.Any())
                _comissaoRepositoryWrite.Add(GerarComissao(notaFiscal, comissao));
        }

        /// <summary>
        /// Merges items that share the collaborator's PessoaReferencia, percentage, type code and
        /// deduction, summing their bases. For example, bases 100 and 50 at 5% for the same vendor
        /// become one item with base 150 at 5%, while a 3% item stays separate.
        /// </summary>
        private static IEnumerable<ItemComissao> ConsolidarComissoes(IEnumerable<ItemComissao> comissaoVendedores)
        {
            // Later used to recover a full collaborator object for each group key, taking the
            // first match by PessoaReferencia.
            var listaColaboradores = comissaoVendedores.Select(x => x.Colaborador);

            return comissaoVendedores
                .Where(x => x.IsNotNull())
                .GroupBy(ac => new
                {
                    ac.Colaborador.PessoaReferencia,
                    ac.Percentual,
                    ac.TipoComissao.Codigo,
                    ac.AbatimentoComissao
                })
                .Select(ac =>
                    ItemComissao.Criar()
                        .ComBaseCalculo(ac.Sum(x => x.BaseCalculo))
                        .ComPercentual(ac.Key.Percentual)
                        .ComAbatimentoComissao(ac.Key.AbatimentoComissao)
                        .ComColaborador(listaColaboradores.FirstOrDefault(x => x.PessoaReferencia == ac.Key.PessoaReferencia))
                        .ComTipoComissao(FluentFactory<ComissaoColaboradorFactory>.Init().Criar(ac.Key.Codigo))
                        .Build())
                .ToListEmptyWhenNull();
        }


        /// <summary>
        /// Produces one record per installment. Each installment computes its share via
        /// ObterItemComissao, given the installment count and the sum of all installment values.
        /// </summary>
        private IEnumerable<Comissao> GerarComissao(IMovimentacaoEfetivacao notaFiscal, ItemComissao itemComissao)
        {
            var parcelas = notaFiscal.PagamentoRecebimento.Parcelas.ToListEmptyWhenNull();

            return parcelas.Select(parcela => new
            {
                parcela,
                itemComissaoParcela = parcela.ObterItemComissao(itemComissao, parcelas.Count, parcelas.Sum(x => x.Valor))
            })
            .Select(a => FluentFactory<ComissaoFactory>.Init()
                .SetarTipoComissao(a.itemComissaoParcela.TipoComissao)
                .SetarBaseCalculo(a.itemComissaoParcela.BaseCalculo)
                .SetarColaborador(a.itemComissaoParcela.Colaborador)
                .SetarReceberReferencia(a.parcela.Id)
                .SetarPercentual(a.itemComissaoParcela.Percentual)
                .SetarMovimentacaoReferencia(notaFiscal.Id)
                .SetarAbatimentoComissao(itemComissao.AbatimentoComissao)
                .SetarSituacao(a.parcela.AVista && a.parcela.Situacao is Quitada ? SituacaoComissao.Gerado : SituacaoComissao.Aguardando)
                .SetarPessoa(notaFiscal.Pessoa)
                .SetarDocumento($"{a.parcela.Documento} - {a.parcela.Ordem}")
                .SetarEmpresa(a.parcela.Empresa.ObterPessoaHistorico())
                .Criar())
                .ToList();
        }

        /// <summary>
        /// The per-document record is created already Gerado and carries the nota number instead of
        /// an installment reference.
        /// </summary>
        private Comissao GerarComissao(Movimentacao notaFiscal, ItemComissao itemComissao)
        {
            // Despite the variable name, this is the person record loaded by the movement's
            // EmpresaReferencia, used as the record's company.
            var colaborador = _pessoaRepositoryRead.GetById(notaFiscal.EmpresaReferencia);

            return FluentFactory<ComissaoFactory>.Init()
                .SetarTipoComissao(itemComissao.TipoComissao)
                .SetarBaseCalculo(itemComissao.BaseCalculo)
                .SetarColaborador(itemComissao.Colaborador)
                .SetarMovimentacaoReferencia(notaFiscal.Id)
                .SetarPercentual(itemComissao.Percentual)
                .SetarAbatimentoComissao(itemComissao.AbatimentoComissao)
                .SetarSituacao(SituacaoComissao.Gerado)
                .SetarPessoa(notaFiscal.Pessoa)
                .SetarNumeroNotaFiscal(notaFiscal.Numero)
                .SetarEmpresa(colaborador.ObterPessoaHistorico())
                .Criar();
        }



        #region [ Cancelar documento fiscal ]

        /// <summary>
        /// Cancels every commission whose movement reference is the cancelled document's id.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            IEnumerable<Comissao> comissoes = _comissaoRepositoryRead.Find(ComissaoSpecification.PorMovimentacaoReferencia(domainEvent.Entity.Id));

            _comissaoRepositoryWrite.Update(comissoes.Select(x => x.Cancelar()));
        }
        #endregion





        #region [ Quitar parcela ]

        /// <summary>
        /// Regular settlement, possibly partial, delegates to AlterarComissao with the partial
        /// installment.
        /// </summary>
        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            AlterarComissao(domainEvent.Parcela, domainEvent.ParcelaParcial);
        }
        private void AlterarComissao(Parcela parcela, Parcela parcelaParcial)
        {
            new GerarLog().GravarLog("Passou movimento conta");

            // Finds the commissions created per installment, which carry this installment's id as
            // their receivable reference.
            IEnumerable<Comissao> comissoes = _comissaoRepositoryRead.Find(ComissaoSpecification.PorParcelaReferencia(parcela.Id));

            foreach (var comissao in comissoes)
            {

                // The domain object decides the outcome. It returns the records to persist and,
                // optionally, the id of a debited commission to delete.
                ProcessamentoComissoes processamento = comissao.Efetivar(parcela, parcelaParcial);

                _comissaoRepositoryWrite.Update(processamento.ComissoesPersistir);

                RemoverComissaoDebitada(processamento.IdComissaoRemover);
            }
        }

        /// <summary>
        /// Does nothing for a default or empty id; otherwise it loads the record and deletes it.
        /// </summary>
        private void RemoverComissaoDebitada(MongoDB.Bson.ObjectId idComissaoRemover)
        {
            if (idComissaoRemover.IsDefaultOrEmpty())
                return;

            Comissao comissao = _comissaoRepositoryRead.GetById(idComissaoRemover);

            _comissaoRepositoryWrite.Delete(comissao);
        }



        #endregion

        #region [ Cancelar parcela ]

        public void Handle(DepoisCancelarParcelaEvent domainEvent)
        {
            CancelarComissao(domainEvent.Parcela);
        }
        #endregion

        #region [ Estornar parcela ]

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            CancelarComissao(domainEvent.Parcela);
        }
        #endregion

        /// <summary>
        /// Shared by installment cancel and reversal; each linked commission is switched to
        /// cancelled and saved.
        /// </summary>
        private void CancelarComissao(Parcela parcela)
        {
            IEnumerable<Comissao> comissoes = _comissaoRepositoryRead.Find(ComissaoSpecification.PorParcelaReferencia(parcela.Id));

            _comissaoRepositoryWrite.Update(comissoes.Select(x => x.Cancelar()));
        }




        /// <summary>
        /// Settlement through a bank statement has no partial installment, so Efetivar receives
        /// null for it.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            var comissoes = _comissaoRepositoryRead.Find(ComissaoSpecification.PorParcelaReferencia(domainEvent.Parcela.Id));

            foreach (var comissao in comissoes)
            {
                ProcessamentoComissoes processamento = comissao.Efetivar(domainEvent.Parcela, null);

                _comissaoRepositoryWrite.Update(processamento.ComissoesPersistir);

                RemoverComissaoDebitada(processamento.IdComissaoRemover);
            }
        }

        /// <summary>
        /// Same flow as the bank-statement settlement, triggered by a boleto payment.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            var comissoes = _comissaoRepositoryRead.Find(ComissaoSpecification.PorParcelaReferencia(domainEvent.Parcela.Id));

            foreach (var comissao in comissoes)
            {
                ProcessamentoComissoes processamento = comissao.Efetivar(domainEvent.Parcela, null);

                _comissaoRepositoryWrite.Update(processamento.ComissoesPersistir);

                RemoverComissaoDebitada(processamento.IdComissaoRemover);
            }
        }


        /// <summary>
        /// Settlement that generates card or digital-wallet installments follows the regular
        /// settlement path, including the partial installment.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            AlterarComissao(domainEvent.Parcela, domainEvent.ParcelaParcial);
        }
    }
}
