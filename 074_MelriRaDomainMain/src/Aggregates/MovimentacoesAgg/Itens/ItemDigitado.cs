/*
 * An abstract entity for a typed-in movement item: it holds quantity, unit price, discounts, other
 * expenses and stored gross and net totals, and derives the rounded total, the remaining discount
 * headroom, the taxable quantity, the approximate tax value and whether the item counts toward
 * invoice or financial totals. The protected constructor hands product, company and recipient data
 * to ItemBase, checks every amount and the date, and only then assigns state. The Setar methods
 * change single values afterwards and silently skip negative input. Derived properties are
 * recomputed on every read, and the NCMNBS getter re-links the stored NCM/NBS to this item each
 * time it is read.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Entidade ItemDigitado
    /// </summary>
    public abstract class ItemDigitado : ItemBase, IItem
    {
        /// <summary>
        /// Backing field for NCMNBS, kept apart from the property so the getter can link the value
        /// to this item before handing it out.
        /// </summary>
        private NCMNBS ncmNbs;

        #region Propriedades

        /// <summary>
        /// Obtem ou define a quantidade de um item digitado
        /// </summary>
        public virtual decimal Quantidade { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Obtem ou define a propriedade Preco digitado
        /// </summary>
        public virtual decimal PrecoUnitario { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Obtem ou define a propriedade Observacao
        /// </summary>
        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Referencia ao pedido de compra de origem relacionando o item do pedido de origem
        /// </summary>
        public virtual string NumeroPedidoCompra { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Item do pedido que originou esse item (caso tenha origem de um pedido de compra)
        /// </summary>
        [BsonSerializer(typeof(StringOrInt32Serializer))]
        public virtual string NumeroItemPedidoCompra { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Valor aproximado do item definido em conjunto com Ibpt.
        /// O valor é calculado com base no último NcmNbs incluído nesse item.
        /// Caso não seja informado o total aproximado de impostos será gerado 0
        /// </summary>
        public virtual decimal ValorAproximadoImpostos
        {
            // Returns zero whenever InformarTotalAproximadoImpostos is false; otherwise reads
            // through the NCMNBS getter, so the value is re-linked to this item as a side effect
            // of asking for the tax amount.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return InformarTotalAproximadoImpostos
                   ? NCMNBS.ValorAproximadoImpostos
                   : 0;
            }
        }


        /// <summary>
        /// Obtem ou define a propriedade ObservacaoDigitada
        /// </summary>
        public virtual string ObservacaoDigitada { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Obtem ou define as autorizacoes que os clientes dao para enviar xml para o contador
        /// </summary>
        public virtual IEnumerable<Autorizacao> Autorizacoes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

       
        /// <summary>
        /// Obtem ou define a propriedade ncmNbs
        /// </summary>
        public virtual NCMNBS NCMNBS
        {
            // Each read calls SetarItem(this) on the stored value before returning it; when the
            // field is null, nothing is called and null is returned.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                //garantir a propria referencia na coleção do pai e isolar as entidades somente na instrução que ira persistir

                ncmNbs?.SetarItem(this);

                return ncmNbs;
            }
            // Only stores the value; the link back to this item is not made here but on the next
            // read of the getter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { ncmNbs = value; }
        }

        /// <summary>
        /// Sequencia do item (ordem que foi inserido no banco)
        /// </summary>
        public virtual int Numero { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Discount typed for this item; TotalDesconto adds it to DescontoProporcional, and
        /// SetarDescontoDigitado ignores negative values.
        /// </summary>
        public virtual decimal DescontoDigitado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Second discount component, summed with DescontoDigitado in TotalDesconto; changed
        /// through SetarDescontoProporcional.
        /// </summary>
        public virtual decimal DescontoProporcional { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Other-expenses component typed for the item, summed with OutrasDespesasProporcional in
        /// TotalOutrasDespesas.
        /// </summary>
        public virtual decimal OutrasDespesasDigitado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Second other-expenses component; negative input to SetarOutrasDespesasProporcional
        /// leaves it unchanged.
        /// </summary>
        public virtual decimal OutrasDespesasProporcional { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Recomputed on every read, so a change to either discount component shows up at once in
        /// Total and ValorRestanteDesconto.
        /// </summary>
        public virtual decimal TotalDesconto { [MethodImpl(MethodImplOptions.NoInlining)] get { return DescontoDigitado + DescontoProporcional; } }

        /// <summary>
        /// Recomputed on every read from the two other-expenses components, feeding Total.
        /// </summary>
        public virtual decimal TotalOutrasDespesas { [MethodImpl(MethodImplOptions.NoInlining)] get { return OutrasDespesasDigitado + OutrasDespesasProporcional; } }

        /// <summary>
        /// Gross minus both discounts plus both expenses, then passed to
        /// HelperDecimal.ArredondarParaDuasCasasDecimais; e.g. TotalBruto 100, discounts 5 and
        /// 2.333, expenses 1.2 give 93.867 before that call.
        /// </summary>
        public virtual decimal Total { [MethodImpl(MethodImplOptions.NoInlining)] get { return HelperDecimal.ArredondarParaDuasCasasDecimais(((TotalBruto - TotalDesconto) + TotalOutrasDespesas)); } }

        /// <summary>
        /// Stored value; in this class only the constructor assigns it, and it is not recomputed
        /// when discounts or expenses change, so it can differ from Total.
        /// </summary>
        public virtual decimal TotalLiquido { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Base de cálculo para as reformas tributárias
        /// </summary>
        public virtual decimal TotalLiquidoReformaTributaria { [MethodImpl(MethodImplOptions.NoInlining)] get { return TotalLiquido; } }

        /// <summary>
        /// Stored gross value; it is the starting point of both Total and ValorLimiteDesconto and
        /// is not rebuilt from Quantidade and PrecoUnitario here.
        /// </summary>
        public virtual decimal TotalBruto { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Valor total que é possível aplicar de desconto.
        /// Resultado da subtração do <see cref="TotalBruto"/> - 0,01
        /// </summary>
        public virtual decimal ValorLimiteDesconto { [MethodImpl(MethodImplOptions.NoInlining)] get { return TotalBruto - 0.01M; } }

        /// <summary>
        /// Discount still available under the limit; e.g. TotalBruto 50 and TotalDesconto 10 give
        /// 49.99 - 10 = 39.99. The discount setters do not check against it, so it can become
        /// negative.
        /// </summary>
        public virtual decimal ValorRestanteDesconto { [MethodImpl(MethodImplOptions.NoInlining)] get { return ValorLimiteDesconto - TotalDesconto; } }

        /// <summary>
        /// True only when ObterMovimentacao returns a non-null movement, so the item's validity
        /// depends on it being attached to a movement.
        /// </summary>
        public virtual bool Valido { [MethodImpl(MethodImplOptions.NoInlining)] get { return !ObterMovimentacao().IsNull(); } }

        /// <summary>
        /// Referencia ao subrgupo do produto usado para calcular estoque de subrgupo. 
        /// Esse valor é preenchido no momento de recalcular o item quando cria nova movimentação e quando move esse item para uma movimentação antiga
        /// </summary>
        public virtual long? SubGrupoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion
        #region Operações

        /// <summary>
        /// Subtracts the stock entry's quantity from the current Quantidade, e.g. 10 - 3 = 7; each
        /// call subtracts again, there is no lower bound, and the stored totals are not adjusted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarQuantidadeDevolvida(Estoque estoque)
        {
            Quantidade = Quantidade - estoque.Quantidade;
        }

        /// <summary>
        /// A negative discount returns early and keeps the previous value; zero is accepted and
        /// clears the typed discount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDescontoDigitado(decimal desconto)
        {
            if (desconto < 0M)
                return;

            AssertionConcern.AssertArgumentRange(desconto,
                                               0M, decimal.MaxValue,
                                               string.Format(Messages.exception_Invalido,
                                                             "desconto",
                                                             GetType().Name));
            // Only this field changes; TotalBruto and TotalLiquido keep their stored values while
            // Total reflects the new discount immediately.
            DescontoDigitado = desconto;
        }

        /// <summary>
        /// Same rule as the typed discount: negative input is skipped, zero or positive replaces
        /// DescontoProporcional.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDescontoProporcional(decimal desconto)
        {
            if (desconto < 0M)
                return;

            AssertionConcern.AssertArgumentRange(desconto,
                                                 0M, decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "desconto",
                                                               GetType().Name));
            DescontoProporcional = desconto;
        }

        /// <summary>
        /// Negative input is skipped; zero or a positive amount replaces OutrasDespesasProporcional
        /// and flows into Total on the next read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarOutrasDespesasProporcional(decimal outrasDespesas)
        {
            if (outrasDespesas < 0M)
                return;

            AssertionConcern.AssertArgumentRange(outrasDespesas,
                                                 0M, decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "outrasDespesas",
                                                               GetType().Name));
            OutrasDespesasProporcional = outrasDespesas;
        }

        /// <summary>
        /// Negative input is skipped; zero or a positive amount replaces OutrasDespesasDigitado.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarOutrasDespesasDigitado(decimal outrasDespesas)
        {
            if (outrasDespesas < 0M)
                return;

            AssertionConcern.AssertArgumentRange(outrasDespesas,
                                                 0M, decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "outrasDespesas",
                                                               GetType().Name));
            OutrasDespesasDigitado = outrasDespesas;
        }

        /// <summary>
        /// Stores the sequence number as given; uniqueness and ordering among sibling items are not
        /// checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarNumero(int numero)
        {
            this.Numero = numero;
        }

        /// <summary>
        /// Identifica que item esta cancelado
        /// </summary>
        public virtual bool Cancelado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Produtos que tenham valor no total, sendo resultado da conta de distribuição de aliquotas, nao pode compor totais de acordo com o proprio valor
        /// </summary>
        public virtual bool CalculadoPeloSistema { [MethodImpl(MethodImplOptions.NoInlining)] get { return false; } }

        public virtual bool CompoeTotalNota
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
#pragma warning disable 219
                bool compoeTotalNota = true;
#pragma warning restore 219

                this.ToDo<IItemDocumentoAuxiliarProduto>(produto => compoeTotalNota = produto.OperacaoFiscal?.CompoeTotalNota == true);
                this.ToDo<IItemDocumentoAuxiliarServico>(servico => compoeTotalNota = servico.OperacaoFiscal?.CompoeTotalNota == true);

                return compoeTotalNota && !Cancelado;
            }
        }

        public virtual bool CompoeTotalFinanceiro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
#pragma warning disable 219
                bool compoeTotalFinanceiro = true;
#pragma warning restore 219

                this.ToDo<IItemDocumentoAuxiliar>(x => compoeTotalFinanceiro = x.OperacaoFiscal?.MovimentaFinanceiro == true);

                return compoeTotalFinanceiro && Cancelado == false;
            }
        }

        /// <summary>
        /// Multiplies the quantity by the taxable unit factor only when ProdutoServico is a
        /// ProdutoServicoHistorico with a factor above zero; e.g. 12 units with factor 0.5 give 6.
        /// A zero or negative factor, or another product type, returns Quantidade unchanged.
        /// </summary>
        public virtual decimal QuantidadeTributada
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var quantidade = Quantidade;

                var produtoServico = (ProdutoServico as ProdutoServicoHistorico);

                decimal qtdPadrao = produtoServico?.FatorUnidadeMedidaTributavel ?? 0;
                if (qtdPadrao > 0)
                    return quantidade * qtdPadrao;

                return quantidade;
            }
        }

        #endregion

        
        #region Construtores

        /// <summary>
        /// The base constructor runs first with the product, its company reference, the company and
        /// the recipient; then all checks run before any property is assigned, so no field of this
        /// class is set from an input that fails them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ItemDigitado(decimal quantidade,
                               decimal precoUnitario,
                               decimal descontoDigitado,
                               decimal descontoProporcional,
                               decimal outrasDespesasDigitado,
                               decimal outrasDespesasProporcional,
                               DateTime dataHora,
                               string observacao,
                               ProdutoServicoHistorico produtoServico,
                               ObjectId produtoServicoEmpresaReferencia,
                               NCMNBS ncmNbs,
                               decimal totalLiquido,
                               decimal totalBruto,
                               bool cancelado,
                               string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, string numeroPedidoCompra, string numeroItemPedidoCompra, Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico empresa, Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico destinatario)
            : base(produtoServicoEmpresaReferencia,produtoServico,empresa,destinatario)
        {
            // The lower bound is 0, so a zero quantity passes and negative quantities are rejected
            // here, unlike the Setar methods, which skip negatives silently.
            AssertionConcern.AssertArgumentRange(quantidade,
                                                 0,
                                                 decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "quantidade",
                                                               GetType().Name));
            AssertionConcern.AssertArgumentRange(precoUnitario,
                                                0,
                                                decimal.MaxValue,
                                                string.Format(Messages.exception_Invalido,
                                                              "precoUnitario",
                                                              GetType().Name));
            AssertionConcern.AssertArgumentRange(totalLiquido,
                                                0,
                                                decimal.MaxValue,
                                                string.Format(Messages.exception_Invalido,
                                                              "totalLiquido",
                                                              GetType().Name));
            AssertionConcern.AssertArgumentRange(totalBruto,
                                                0,
                                                decimal.MaxValue,
                                                string.Format(Messages.exception_Invalido,
                                                              "totalBruto",
                                                              GetType().Name));
            // DateTime.MinValue is the default of an unset DateTime, so this check rejects a date
            // that was never filled in.
            AssertionConcern.AssertArgumentNotEquals(dataHora,
                                                    DateTime.MinValue,
                                                    string.Format(Messages.exception_Invalido,
                                                                  "DataHora",
                                                                  GetType().Name));
            // The discount and expense amounts get the same non-negative range check as the
            // quantity and totals above.
            AssertionConcern.AssertArgumentRange(descontoDigitado,
                                                 0,
                                                 decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "descontoDigitado",
                                                               GetType().Name));
            AssertionConcern.AssertArgumentRange(descontoProporcional,
                                                 0,
                                                 decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "descontoProporcional",
                                                               GetType().Name));
            AssertionConcern.AssertArgumentRange(outrasDespesasDigitado,
                                                 0,
                                                 decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "outrasDespesasDigitado",
                                                               GetType().Name));
            AssertionConcern.AssertArgumentRange(outrasDespesasProporcional,
                                                 0,
                                                 decimal.MaxValue,
                                                 string.Format(Messages.exception_Invalido,
                                                               "outrasDespesasProporcional",
                                                               GetType().Name));

            // Assignments use the protected setters, so no derived value is computed here; Total
            // and the other computed properties come from these fields on each read.
            this.Quantidade = quantidade;
            this.PrecoUnitario = precoUnitario;
            this.DataHora = dataHora;
            this.Observacao = observacao;
            // Goes through the NCMNBS setter, so the NCM/NBS is not yet linked to this item; the
            // link happens on the first read of the property.
            this.NCMNBS = ncmNbs;
            // The totals are stored as passed in and are not checked against quantity, unit price,
            // discounts or expenses.
            this.TotalLiquido = totalLiquido;
            this.TotalBruto = totalBruto;
            this.DescontoDigitado = descontoDigitado;
            this.DescontoProporcional = descontoProporcional;
            this.OutrasDespesasDigitado = outrasDespesasDigitado;
            this.OutrasDespesasProporcional = outrasDespesasProporcional;
            // An item can be built already cancelled, in which case CompoeTotalNota and
            // CompoeTotalFinanceiro return false from the start.
            this.Cancelado = cancelado;
            this.ObservacaoDigitada = observacaoDigitada;
            this.NumeroPedidoCompra = numeroPedidoCompra;
            this.NumeroItemPedidoCompra = numeroItemPedidoCompra;
            // The authorization sequence is stored as given, with no null check or copy in this
            // class.
            this.Autorizacoes = autorizacoes;
        }

        /// <summary>
        /// Parameterless constructor: no checks run and nothing is assigned, so amounts stay zero,
        /// strings and references stay null and Cancelado stays false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDigitado()
        {
            
        }

        #endregion

        /// <summary>
        /// Passes this item to the visitor; the Visit overload is picked at compile time from the
        /// static type ItemDigitado unless a subclass overrides this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Visit(IVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Only sets the flag; afterwards CompoeTotalNota and CompoeTotalFinanceiro return false.
        /// Calling it again changes nothing, and this class has no way to undo it other than
        /// constructing a new item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Cancelar()
        {
            this.Cancelado = true;
        }
    }
}
