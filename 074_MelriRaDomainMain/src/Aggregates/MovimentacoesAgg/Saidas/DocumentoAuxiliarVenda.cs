/*
 * Represents a sales document that adds volumes, marketplace and e-commerce order identifiers, a
 * payment form, referenced movements and partial-import tracking to its base document.
 * Partial-import entries are built from the document's product items. Each time they are read,
 * they are filled from the current items. They can be merged with the imported quantities of a
 * stored copy of the same document. Calling the reset method sets a flag that turns that merge
 * into a no-op, so the entries start again from the items alone. Voiding records a history entry
 * and may raise a domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using Inutilizado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado;
using TipoMovimentacao = MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DocumentoAuxiliarVenda : DocumentoAuxiliarVendaBase, IMovimentacaoVolume, IMovimentacaoFormaPagamento
    {
        /// <summary>
        /// Backing store for partial-import entries; reads go through the ItensImportacaoParcial
        /// getter, which fills each entry from its matching item before returning it.
        /// </summary>
        private IEnumerable<ItemImportacaoParcial> _itensImportacaoParcial;
        /// <summary>
        /// Set only by ReiniciarQuantidadeItensImportacaoParcial and cleared nowhere in this class;
        /// while true, merging with a stored copy returns immediately, so previously imported
        /// quantities are not carried over.
        /// </summary>
        private bool _reiniciarQuantidadeItensImportadas;

        public DocumentoAuxiliarVenda(IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoAuxiliar> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete,
            decimal totalSeguro, string observacao, DateTime dataHoraPrevisao, PessoaHistorico transportadora, Recebimento recebimento, PessoaHistorico vendedor, TabelaPreco tabelaPreco, Prioridade prioridade,
            IEnumerable<Volume> volumes, string numeroPedidoEcommerce, bool origemMobile, bool origemPedirMenu, IEnumerable<Autorizacao> autorizacoes, string observacaoDocumentoImportado,
            IndicadorPresencaComprador indicadorPresencaComprador, FormaPagamento formaPagamento, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, 
            bool ativo, TimeSpan versao, ObjectId id = default(ObjectId), string idPedidoMercadoLivre = null, string idPedidoShopee = null)
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, dataHoraPrevisao, transportadora, recebimento,
                vendedor, tabelaPreco, prioridade, origemMobile, origemPedirMenu, autorizacoes, observacaoDocumentoImportado, indicadorOperacaoConsumidorFinal,
                indicadorPresencaComprador, ativo, versao, id)
        {
            IdPedidoMercadoLivre = idPedidoMercadoLivre;
            IdPedidoShopee = idPedidoShopee;
            Volumes = volumes;
            NumeroPedidoEcommerce = numeroPedidoEcommerce;
            // The base constructor has already run and stored the items, so the entries here are
            // built from those items.
            AtualizarItensImportacaoParcial();
            FormaPagamento = formaPagamento;
            MovimentacoesReferenciadas = movimentacoesReferenciadas.ToListEmptyWhenNull();

            AdicionarInformacaoPesquisa(numeroPedidoEcommerce);
        }

        public override TipoMovimentacao Tipo => TipoMovimentacao.Venda;

        public virtual IEnumerable<Volume> Volumes { get; protected set; }

        [Index("IdPedidoMercadoLivre")]
        public virtual string IdPedidoMercadoLivre { get; protected set; }

        [Index("IdPedidoShopee")]
        public virtual string IdPedidoShopee { get; protected set; }

        [Index("NumeroPedidoEcommerce")]
        public virtual string NumeroPedidoEcommerce { get; protected set; }

        public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }

        #region ItensImportacaoParcial

        #region Propertie

        /// <summary>
        /// Keeps only product items that are not cancelled and have a quantity above zero, copying
        /// number and reference; e.g. items 1 (qty 2), 2 (cancelled) and 3 (qty 0) yield a single
        /// entry for item 1.
        /// </summary>
        private IEnumerable<ItemImportacaoParcial> CriarItensImportacaoParcial() => Itens
            .OfType<IItemProduto>()
            .Where(x => !x.Cancelado && x.Quantidade > decimal.Zero)
            .Select(x => ItemImportacaoParcial.Criar().ComNumero(x.Numero).ComProdutoServicoEmpresaReferencia(x.ProdutoServicoEmpresaReferencia))
            .ToListEmptyWhenNull();

        /// <summary>
        /// Merges the imported quantities of the stored copy into this document's entries. Entries
        /// are matched by both number and product reference. Entries present only in the stored
        /// copy are dropped, because the new list is built solely from this document's own entries.
        /// </summary>
        public virtual void AtualizarItensImportacaoParcial(DocumentoAuxiliarVenda movimentacaoDaBase)
        {
            if (_reiniciarQuantidadeItensImportadas)
                return;

            var novasLista = new List<ItemImportacaoParcial>();
            var inseridasOuAtualizadas = movimentacaoDaBase.ItensImportacaoParcial.ToListEmptyWhenNull();
            foreach (var itemImportacaoParcial in ItensImportacaoParcial.ToListEmptyWhenNull())
            {
                var atual = inseridasOuAtualizadas.FirstOrDefault(x => x.Numero == itemImportacaoParcial.Numero && x.ProdutoServicoEmpresaReferencia.Equals(itemImportacaoParcial.ProdutoServicoEmpresaReferencia));
                if (atual != null)
                    itemImportacaoParcial.AdicionarQuantidadeImportada(atual);

                novasLista.Add(itemImportacaoParcial);
            }

            _itensImportacaoParcial = novasLista;
        }

        /// <summary>
        /// Matches the given entries to the current ones by number only, without checking the
        /// product reference, and copies their quantities to import. The given entries are expected
        /// to include one for each current number.
        /// </summary>
        public virtual void AdicionarItensImportacaoParcial(IEnumerable<ItemImportacaoParcial> itens)
        {
            foreach (var itemImportacaoParcial in ItensImportacaoParcial.ToListEmptyWhenNull())
            {
                var itemParcialNovo = itens.FirstOrDefault(x => x.Numero.Equals(itemImportacaoParcial.Numero));
                itemImportacaoParcial.ComQuantidadesImportar(itemParcialNovo.QuantidadesImportar);
            }
        }

        /// <summary>
        /// Each read looks up the item with the same number and passes it to Preencher together
        /// with this document. The cast yields null when that item is not a product.
        /// </summary>
        public virtual IEnumerable<ItemImportacaoParcial> ItensImportacaoParcial
        {
            get
            {
                var itensImportacaoParcial = _itensImportacaoParcial.ToListEmptyWhenNull();
                foreach (var itemImportacaoParcial in itensImportacaoParcial)
                {
                    var item = Itens.FirstOrDefault(x => x.Numero.Equals(itemImportacaoParcial.Numero))
                        as IItemProduto;

                    itemImportacaoParcial.Preencher(item, this);
                }

                return itensImportacaoParcial;
            }
            protected set => _itensImportacaoParcial = value;
        }

        /// <summary>
        /// Rebuilds the entries from the current items and discards any imported quantities held so
        /// far.
        /// </summary>
        public virtual void AtualizarItensImportacaoParcial() => ItensImportacaoParcial = CriarItensImportacaoParcial();

        /// <summary>
        /// Matches on both number and product reference, the same key used when merging; returns
        /// null when no entry matches.
        /// </summary>
        public virtual ItemImportacaoParcial ObterItemImportacaoParcial(IItem item) => ItensImportacaoParcial.ToListEmptyWhenNull()
            .FirstOrDefault(x => x.Numero == item.Numero && x.ProdutoServicoEmpresaReferencia.Equals(item.ProdutoServicoEmpresaReferencia));

        /// <summary>
        /// True when every entry's imported quantity equals its original quantity; with no entries
        /// at all, All makes this true.
        /// </summary>
        public virtual bool ImportacaoConcluida => ItensImportacaoParcial.All(x => x.QuantidadeOriginal == x.QuantidadeImportada);

        /// <summary>
        /// Sets the flag before regenerating, so a later merge with the stored copy cannot bring
        /// back the old imported quantities; returns this document for chaining.
        /// </summary>
        public virtual DocumentoAuxiliarVenda ReiniciarQuantidadeItensImportacaoParcial()
        {
            _reiniciarQuantidadeItensImportadas = true;
            return GerarItensImportacaoParcial();
        }

        public virtual DocumentoAuxiliarVenda GerarItensImportacaoParcial()
        {
            ItensImportacaoParcial = CriarItensImportacaoParcial();
            return this;
        }

        #endregion

        #endregion

        /// <summary>
        /// Extends the factory prepared by the base class by adding this document's volumes as an
        /// array.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
            => base.IniciarFactory(nomeUsuario)
                .AdicionarVolumes(HelperIEnumerable.ToListEmptyWhenNull(Volumes).ToArray());

        /// <summary>
        /// Does nothing unless the history's situation is Inutilizado, and throws through the
        /// assertion if the document is already in that situation. The event is raised only when,
        /// after the history is added, the document's own situation reads Inutilizado.
        /// </summary>
        public override void Inutilizar(Historico historico)
        {
            if (!HelperObject.Is<Inutilizado>(historico.SituacaoMovimentacao))
                return;

            AssertionConcern.AssertArgumentFalse(HelperObject.Is<Inutilizado>(Situacao),
                string.Format("{0} {1} não pode ser inutilizado.", GetType().Name, Situacao.Descricao.ToLower()));

            AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);

            if (HelperObject.Is<Inutilizado>(Situacao) && HelperObject.Is<Inutilizado>(historico.SituacaoMovimentacao))
                DomainEvent.Raise(new InutilizouDocumentoAuxiliarVendaEvent(this));
        }

        public virtual FormaPagamento FormaPagamento { get; protected set; }

        /// <summary>
        /// Parameterless constructor; it leaves every property at its default and builds no
        /// partial-import entries.
        /// </summary>
        public DocumentoAuxiliarVenda()
        {
        }

    }
}
