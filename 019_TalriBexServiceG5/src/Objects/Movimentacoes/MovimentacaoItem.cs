/*
 * Describes one line of a movimentação: what was moved, how much and at what price, and the
 * records hung off it. History, price table, totalization and Cfop are held both as objects and as
 * integer ids, while unit, conversion factor, setor and objeto appear only as ids. Child
 * collections (grade, pessoa, serial, lote, DecImp, LMC purchase and sale) are IList properties
 * whose rows carry MovimentacaoItemId back to the line.
 */
using System;
using System.Collections.Generic;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Types;
using static System.String;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItem
    {
        public int Id { get; set; }
        public int Item { get; set; }
        public string Codigo { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// The decimal count is stored beside Quantidade; this class does not round Quantidade to
        /// it, and the same holds for Preco and DecimaisPrecoUnitario.
        /// </summary>
        public int DecimaisQuantidade { get; set; }
        public decimal Preco { get; set; }
        public int DecimaisPrecoUnitario { get; set; }
        public DateTime DataHora { get; set; }
        public Cancelado Cancelado { get; set; }
        public decimal TotalIcmsAbatido { get; set; }
        public decimal Irrf { get; set; }
        public decimal TotalIrrf { get; set; }
        public int NumeroCaixa { get; set; }
        public string Observacao { get; set; }
        public string NumeroPedidoCompra { get; set; }
        public string ItemPedidoCompra { get; set; }
        public string NumeroFci { get; set; }
        public int IdMovimentacaoOrigem { get; set; }
        public bool LancadoBarrasComPesoOuPreco { get; set; }
        public bool LancadoPesavelQtdManualmente { get; set; }
        public TipoItemMovimentacao TipoItemMovimentacao { get; set; }
        /// <summary>
        /// Each object property and its id are independent auto-properties, so setting one leaves
        /// the other unchanged and callers must keep both in step.
        /// </summary>
        public MovimentacaoItemHistorico MovimentacaoItemHistorico { get; set; }
        public int MovimentacaoItemHistoricoId { get; set; }
        public MovimentacaoItemTabelaPreco MovimentacaoItemTabelaPreco { get; set; }
        public int MovimentacaoItemTabelaPrecoId { get; set; }
        public MovimentacaoItemTotalizacao MovimentacaoItemTotalizacao { get; set; }
        public int MovimentacaoItemTotalizacaoId { get; set; }
        public int UnidadeMedidaId { get; set; }
        public int FatorConversaoId { get; set; }
        public Cfop Cfop { get; set; }
        public int CfopId { get; set; }
        public int ObjetoId { get; set; }
        public int ProdutoEServicoId { get; set; }
        public int SetorId { get; set; }
        /// <summary>
        /// None of these lists is created by the class, so each stays null until assigned.
        /// </summary>
        public IList<MovimentacaoItemGrade> MovimentacoesItemGrade { get; set; }
        public IList<MovimentacaoItemPessoa> MovimentacoesItemPessoa { get; set; }
        public IList<MovimentacaoItemSerial> MovimentacoesItemSerial { get; set; }
        public IList<MovimentacaoItemLote> MovimentacoesItemLote { get; set; }
        public IList<MovimentacaoItemDecImp> MovimentacoesItemDecImp { get; set; }
        public IList<MovimentacaoItemLmcCompra> MovimentacoesItemLmcCompra { get; set; }
        public IList<MovimentacaoItemLmcVenda> MovimentacoesItemLmcVenda { get; set; }
        public string ObservacaoDigitada { get; set; }
        public int MovimentacaoId { get; set; }
    }
}
