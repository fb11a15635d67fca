/*
 * Models one line item of a movement, such as a product or service with quantity, unit price,
 * discounts, other expenses and collected tax values, and derives its monetary totals from them.
 * The constructor checks ranges and stores raw values. Quantity and price are rounded on every
 * read, so all totals are recomputed from current state rather than cached. Tax amounts build up
 * in a private list through AdicionarImposto and are summed into TotalLiquido. Flags such as
 * cancellation and the item's fiscal operation decide whether it counts toward the note and
 * financial totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class Item : ItemBase, IItem
    {
        private NCMNBS _ncmNbs;
        private List<decimal> _impostos;
        protected decimal _quantidade;
        private decimal _precoUnitario;

        /// <summary>
        /// Enforces quantity &gt;= 0, 2 to 4 quantity decimals, 2 to 10 price decimals, a
        /// non-MinValue date, and non-negative discounts and other expenses; a failed check stops
        /// construction before any field is assigned.
        /// </summary>
        protected Item(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional,
            decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, 
            DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, 
            ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, 
            PessoaHistorico destinatario, bool cancelado, 
            string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, string numeroPedidoCompra, string numeroItemPedidoCompra) 
            : base(produtoServicoEmpresaReferencia, produtoServico, empresa, destinatario)
        {AssertionConcern.AssertArgumentRange(quantidade, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "quantidade", GetType().Name));
            AssertionConcern.AssertArgumentRange(decimaisQuantidade, 2, 4, string.Format(Messages.exception_Invalido, "DecimaisQuantidade", GetType().Name));
            AssertionConcern.AssertArgumentRange(decimaisPrecoUnitario, 2, 10, string.Format(Messages.exception_Invalido, "DecimaisPrecoUnitario", GetType().Name));
            AssertionConcern.AssertArgumentNotEquals(dataHora, DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataHora", GetType().Name));
            AssertionConcern.AssertArgumentRange(descontoDigitado, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "descontoDigitado", GetType().Name));
            AssertionConcern.AssertArgumentRange(descontoProporcional, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "descontoProporcional", GetType().Name));
            AssertionConcern.AssertArgumentRange(outrasDespesasDigitado, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "OutrasDespesasDigitado", GetType().Name));
            AssertionConcern.AssertArgumentRange(outrasDespesasProporcional, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "OutrasDespesasProporcional", GetType().Name));

            _quantidade = quantidade;
            _precoUnitario = precoUnitario;
            DecimaisQuantidade = decimaisQuantidade;
            DecimaisPrecoUnitario = decimaisPrecoUnitario;
            DataHora = dataHora;
            Observacao = observacao;
            NCMNBS = ncmNbs;
            DescontoDigitado = descontoDigitado;
            DescontoProporcional = descontoProporcional;
            OutrasDespesasDigitado = outrasDespesasDigitado;
            OutrasDespesasProporcional = outrasDespesasProporcional;
            Cancelado = cancelado;
            ObservacaoDigitada = observacaoDigitada;
	        NumeroPedidoCompra = numeroPedidoCompra;
	        NumeroItemPedidoCompra = numeroItemPedidoCompra;
            // Autorizacoes is stored through ToListEmptyWhenNull, not as the argument itself.
            Autorizacoes = autorizacoes.ToListEmptyWhenNull();
        }
        
        public virtual bool Cancelado { get; protected set; }

        public virtual decimal Quantidade
        {
            // The raw value stays at full precision; only reads are rounded, so a later change to
            // DecimaisQuantidade changes the returned quantity without touching the stored one.
            get { return _quantidade.Arredondar(DecimaisQuantidade); }
            protected set { _quantidade = value; }
        }

        public virtual int DecimaisQuantidade { get; protected set; }

        public virtual decimal PrecoUnitario
        {
            get { return _precoUnitario.Arredondar(DecimaisPrecoUnitario); }
            protected set { _precoUnitario = value; }
        }

        public virtual decimal QuantidadeTributada
        {
            get
            {
                var quantidadeTributada = Quantidade;

                // When there is no product or service, or its factor is zero or negative, the
                // plain quantity is used; for example, quantity 3 with factor 12 gives 36, and
                // with factor 0 it gives 3.
                var fator = ProdutoServico?.FatorUnidadeMedidaTributavel ?? 0;
                return fator <= 0 ? quantidadeTributada : quantidadeTributada * fator;
            }
        }


        public virtual void SetarPrecoUnitario(decimal precoUnitario)
        {
            PrecoUnitario = precoUnitario;
        }

        public virtual void SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
        }

        public virtual int DecimaisPrecoUnitario { get; protected set; }

        public virtual int Numero { get; protected set; }

        public virtual string Observacao { get; protected set; }
	    public virtual string NumeroPedidoCompra { get; protected set; }
	    [BsonSerializer(typeof(StringOrInt32Serializer))]
	    public virtual string NumeroItemPedidoCompra { get; protected set; }
        
        public virtual string ObservacaoDigitada { get; protected set; }

        public virtual NCMNBS NCMNBS
        {
            // Calls SetarItem(this) on every read, so the NCM/NBS object is bound to this item
            // whenever it is fetched, including right before ValorAproximadoImpostos uses it.
            get
            {
                _ncmNbs.SetarItem(this);
                return _ncmNbs;
            }
            protected set { _ncmNbs = value; }
        }

        public virtual decimal DescontoDigitado { get; protected set; }

        public virtual decimal DescontoProporcional { get; protected set; }

        public virtual decimal OutrasDespesasDigitado { get; protected set; }

        public virtual decimal OutrasDespesasProporcional { get; protected set; }

        public virtual decimal TotalOutrasDespesas => OutrasDespesasDigitado + OutrasDespesasProporcional;

        public virtual decimal TotalDesconto => DescontoProporcional + DescontoDigitado;

        /// <summary>
        /// Example: TotalBruto 100.00, discounts 5 typed plus 5 proportional, other expenses 2
        /// gives 92.00, then two-decimal rounding.
        /// </summary>
        public virtual decimal Total => ((TotalBruto - TotalDesconto) + TotalOutrasDespesas).ArredondarParaDuasCasasDecimais();

        /// <summary>
        /// TotalLiquido adds only the tax list, while TotalLiquidoReformaTributaria also adds
        /// SomarImpostosReformaTributaria, which is defined outside this class.
        /// </summary>
        public virtual decimal TotalLiquido => Total + SomarImpostos();
        public virtual decimal TotalLiquidoReformaTributaria => Total + SomarImpostos() + SomarImpostosReformaTributaria();

        public virtual decimal TotalBruto
        {
            get
            {
                // The product or service picks rounding or truncation. For example, 3 x 3.333 =
                // 9.999 becomes 10.00 when rounded and 9.99 when truncated. Any other indicator
                // value falls through to truncation.
                if (ProdutoServico.IndicadorArredondamentoTruncamento == IndicadoresArredondamentoTruncamento.Arredondamento)
                    return (PrecoUnitario * Quantidade).ArredondarParaDuasCasasDecimais();
                return ((PrecoUnitario * Quantidade)).TruncarDuasCasasDecimais();
            }
        }

        /// <summary>
        /// Example: TotalBruto 100.00 gives a limit of 99.99; with 30.00 already discounted,
        /// ValorRestanteDesconto is 69.99. Neither value is enforced by the discount setters.
        /// </summary>
        public virtual decimal ValorLimiteDesconto => TotalBruto - 0.01M;

        public virtual decimal ValorRestanteDesconto => ValorLimiteDesconto - TotalDesconto;

        public virtual void SetarDescontoProporcional(decimal desconto)
        {
            // A negative value returns early and leaves the previous discount unchanged, so the
            // range assertion below only ever sees values of zero or more.
            if (desconto < 0)
                return;

            AssertionConcern.AssertArgumentRange(desconto, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "desconto", GetType().Name));
            DescontoProporcional = desconto;
        }

        public virtual void SetarDescontoDigitado(decimal desconto)
        {
            // Same rule as the proportional setter: a negative typed discount is ignored and no
            // exception is raised.
            if (desconto < 0)
                return;

            AssertionConcern.AssertArgumentRange(desconto, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "desconto", GetType().Name));
            DescontoDigitado = desconto;
        }

        public virtual void SetarOutrasDespesasProporcional(decimal outrasDespesas)
        {
            // A negative value is ignored, keeping the previous proportional other expenses.
            if (outrasDespesas < 0)
                return;

            AssertionConcern.AssertArgumentRange(outrasDespesas, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "outrasDespesas", GetType().Name));
            OutrasDespesasProporcional = outrasDespesas;
        }
        public virtual void SetarOutrasDespesasDigitado(decimal outrasDespesas)
        {
            // A negative value is ignored, keeping the previous typed other expenses.
            if (outrasDespesas < 0)
                return;

            AssertionConcern.AssertArgumentRange(outrasDespesas, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "outrasDespesas", GetType().Name));
            OutrasDespesasDigitado = outrasDespesas;
        }

        public virtual void SetarNumero(int numero)
        {
            Numero = numero;
        }

        /// <summary>
        /// Sums every value added since the last clear and rounds the sum to two decimals; with no
        /// values it returns 0.
        /// </summary>
        protected virtual decimal SomarImpostos()
        {
            SetarListaDeImpostosNaoNula();
            return _impostos.Sum().ArredondarParaDuasCasasDecimais();
        }

        /// <summary>
        /// Empties the tax list so a recalculation can add values again without double counting.
        /// </summary>
        protected virtual void ZerarValoresImpostos()
        {
            SetarListaDeImpostosNaoNula();
            _impostos.Clear();
        }

        /// <summary>
        /// Values are appended, not replaced, so calling this twice with the same value counts it
        /// twice in SomarImpostos.
        /// </summary>
        public virtual void AdicionarImposto(decimal valor)
        {
            SetarListaDeImpostosNaoNula();
            _impostos.Add(valor);
        }

        /// <summary>
        /// The constructors never create _impostos, so every access to the tax list goes through
        /// this check and builds the list on first use.
        /// </summary>
        private void SetarListaDeImpostosNaoNula()
        {
            if (_impostos.IsNull())
                _impostos = new List<decimal>();
        }

        public virtual bool CalculadoPeloSistema => true;

        /// <summary>
        /// Depends on ObterMovimentacao from the base type; the item is valid only when that call
        /// returns a movement.
        /// </summary>
        public virtual bool Valido => !ObterMovimentacao().IsNull();

        public virtual decimal ValorAproximadoImpostos
        {
            get
            {
                // Returns 0 when the base type's InformarTotalAproximadoImpostos is false;
                // otherwise the value comes from the NCM/NBS object.
                if (!InformarTotalAproximadoImpostos)
                    return 0;

                return NCMNBS.ValorAproximadoImpostos;
            }
        }

        public virtual bool CompoeTotalNota
        {
            get
            {
                var compoeTotalNota = true;

                this.ToDo<IItemDocumentoAuxiliar>(x =>
                {
                    compoeTotalNota = x.OperacaoFiscal?.CompoeTotalNota ?? false;
                });

                if (compoeTotalNota)
                    return !Cancelado;

                return false;
            }
        }
        
        public virtual bool CompoeTotalFinanceiro
        {
            get
            {
                var compoeTotalFinanceiro = true;

                // Follows the same pattern as CompoeTotalNota, but reads MovimentaFinanceiro from
                // the fiscal operation; cancelled items are excluded here as well.
                this.ToDo<IItemDocumentoAuxiliar>(x =>
                {
                    compoeTotalFinanceiro = x.OperacaoFiscal?.MovimentaFinanceiro ?? false;
                });

                if (compoeTotalFinanceiro)
                    return !Cancelado;

                return false;
            }
        }

        public virtual void Visit(MelriRa.Infrastructure.Crosscutting.Interfaces.IVisitor visitor)
        {
            // Passes this instance to the visitor, so the visitor overload that runs depends on
            // the item's declared type.
            visitor.Visit(this);
        }

        public virtual IEnumerable<Autorizacao> Autorizacoes { get; protected set; }

        /// <summary>
        /// Only sets the flag; no method here reverses it, and amounts are kept, with cancelled
        /// items left out through CompoeTotalNota and CompoeTotalFinanceiro.
        /// </summary>
        public virtual void Cancelar()
        {
            Cancelado = true;
        }

        public virtual void SetarNcmNbs(NCMNBS ncmnbs)
        {
            NCMNBS = ncmnbs;
        }

        /// <summary>
        /// Assigns nothing, skips every constructor check, and leaves all fields at their defaults
        /// until they are set later.
        /// </summary>
        public Item()
        {
        }
    }
}
