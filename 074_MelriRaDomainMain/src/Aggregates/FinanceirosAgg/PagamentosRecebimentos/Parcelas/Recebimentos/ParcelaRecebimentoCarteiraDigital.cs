/*
 * Models a receivable instalment paid through a digital wallet, whose net amount subtracts a
 * network fee that is either a percentage of the gross value or a flat amount. Network, fee and
 * fiscal-document person data sit in fields behind protected setters, so they change only inside
 * the class hierarchy. ComOrdem, ComVencimento and ComValor set state on an instance in a chained
 * sequence, and Build then copies that state into a new instance with reference 0. CriarParcela
 * builds a new instance from a history entry instead, keeping the fee and fiscal fields while
 * taking amount and payment details from the entry.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using System;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using MongoDB.Bson;

    public partial class ParcelaRecebimentoCarteiraDigital
        : ParcelaRecebimento, IParcelaRecebimentoTaxa
    {
        #region campos

        /// <summary>
        /// Written only by ComValor and read only by Build, so the amount set through ComValor
        /// reaches the built instance rather than this one.
        /// </summary>
        private decimal _valor;
        private string _descricaoRede;
        private Taxa _taxaRede;
        private ObjectId _pessoaDocumentoFiscalReferencia;
        private string _pessoaDocumentoFiscalNome;

        #endregion

        #region propriedades

        public virtual string DescricaoRede
        {
            get { return _descricaoRede; }
            protected set
            {
                _descricaoRede = value;
            }
        }

        public virtual Taxa TaxaRede
        {
            get { return _taxaRede; }
            protected set
            {
                _taxaRede = value;
            }
        }

        /// <summary>
        /// Pode ser o fornecedor da máquina que está na conta a pagar.
        /// Pode ser na qual vai ser usada para receber em nome do cliente.
        /// </summary>
        public virtual ObjectId PessoaDocumentoFiscalReferencia
        {
            get { return _pessoaDocumentoFiscalReferencia; }
            protected set
            {
                _pessoaDocumentoFiscalReferencia = value;
            }
        }

        public virtual string PessoaDocumentoFiscalNome
        {
            get { return _pessoaDocumentoFiscalNome; }
            protected set
            {
                _pessoaDocumentoFiscalNome = value;
            }
        }

        /// <summary>
        /// Valor já descontando o valor da taxa da rede.
        /// </summary>
        public override decimal ValorTotal
        {
            get
            {
                // Gross value minus the network fee, for example 200 minus a fee of 5.00 gives
                // 195.00.
                return Valor - ValorTaxa;
            }
        }

        public virtual decimal ValorTaxa
        {
            get
            {
                // With no fee configured the net total equals the gross value.
                if (TaxaRede.IsNull())
                    return decimal.Zero;

                // A percentage fee is applied to the gross value and rounded, so 200 at 2.5 gives
                // 5.00.
                if (TaxaRede.TipoTaxa == Infrastructure.Crosscutting.Enum.TipoTaxa.Percentual)
                    return HelperDecimal.ArredondarParaDuasCasasDecimais((Valor * TaxaRede.PercentualTaxa) / 100);

                // Otherwise the PercentualTaxa field holds a flat amount, charged only when the
                // gross value is strictly greater than it, so a value of 3 against a flat fee of
                // 5, or a value equal to the fee, yields zero.
                if (Valor > TaxaRede.PercentualTaxa)
                    return HelperDecimal.ArredondarParaDuasCasasDecimais(TaxaRede.PercentualTaxa);

                return decimal.Zero;
            }
        }

        public virtual string ObterEspecieTipoCartao
        {
            get
            {
                // Takes the most recent history entry paid by digital wallet, so a later entry of
                // that kind overrides an earlier one.
                var especieEstorno =
                    Historico
                    .LastOrDefault(x => x.EspeciePagamento is EspeciePagamentoCarteiraDigital)
                    ?.EspeciePagamento.To<EspeciePagamentoCarteiraDigital>();

                // With no such entry the generic label is returned instead of a wallet type.
                if (especieEstorno.IsNull())
                    return "Carteira digital";
                    
                return especieEstorno.Tipo;
            }
        }

        public virtual bool IsCarteiraDigital
        {
            get
            {
                // Fixed flags that let callers classify this instalment as a digital wallet
                // receipt and not a card receipt without checking its type.
                return true;
            }
        }

        public virtual bool IsCartao
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region construtor
        
        /// <summary>
        /// Construtor para o mongo.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public ParcelaRecebimentoCarteiraDigital() 
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public virtual ParcelaRecebimentoCarteiraDigital ComOrdem(int ordem)
        {
            // Chained setter: it changes this instance and returns it, and only Build produces a
            // separate object.
            this.Ordem = ordem;
            return this;
        }

        [ExcludeFromCodeCoverage]
        public virtual ParcelaRecebimentoCarteiraDigital ComVencimento(DateTime vencimento)
        {
            this.Vencimento = vencimento;
            return this;
        }

        [ExcludeFromCodeCoverage]
        public virtual ParcelaRecebimentoCarteiraDigital ComValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        [ExcludeFromCodeCoverage]
        public virtual ParcelaRecebimentoCarteiraDigital Build()
        {
            // The reference is reset to 0 and the amount comes from _valor, while the remaining
            // values are copied from this instance.
            return new ParcelaRecebimentoCarteiraDigital(
                Ordem,
                Descricao,
                Documento,
                Pessoa,
                DataEmissao,
                Vencimento,
                _valor,
                EspeciePagamento,
                PlanoConta,
                CentroCusto,
                Conta,
                NomeUsuario,
                Empresa,
                0,
                DescricaoRede,
                TaxaRede,
                PessoaDocumentoFiscalReferencia,
                PessoaDocumentoFiscalNome,
                Observacao,
                ContratoReferenciaFaturaFiscal,
                MovimentacaoReferenciaFaturaFiscal,
                IdDePagar
            );
        }

        [ExcludeFromCodeCoverage]
        protected override Parcela CriarParcela(Historico historico, string nomeUsuario)
        {
            // Amount, payment species, account plan, cost centre, account and company come from
            // the history entry, with the amount from its reversal value, while reference, network
            // fee and fiscal person are kept from this instance.
            return new ParcelaRecebimentoCarteiraDigital(
                Ordem,
                Descricao,
                Documento,
                Pessoa,
                DataEmissao,
                Vencimento,
                historico.ObterValorEstorno(),
                historico.EspeciePagamento,
                historico.PlanoConta,
                historico.CentroCusto,
                historico.Conta,
                nomeUsuario,
                historico.Empresa,
                Referencia,
                DescricaoRede,
                TaxaRede,
                PessoaDocumentoFiscalReferencia,
                PessoaDocumentoFiscalNome,
                Observacao,
                ContratoReferenciaFaturaFiscal,
                MovimentacaoReferenciaFaturaFiscal,
                IdDePagar
            );
        }
    }
}
