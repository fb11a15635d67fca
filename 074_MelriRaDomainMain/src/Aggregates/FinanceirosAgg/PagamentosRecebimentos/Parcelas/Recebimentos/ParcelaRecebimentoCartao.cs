/*
 * Represents a receivable installment paid by card. Its total is the base value minus a
 * card-network fee, and it reports whether the card operation is debit or credit. New installments
 * are built fluently: ComOrdem, ComVencimento and ComValor set values on the current object, then
 * Build copies them into a fresh instance. CriarParcela derives a new installment from a history
 * entry, keeping this installment's network and fiscal-document data.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Finaceiros.Pagamentos.ParcelaPagar;
using MelriRa.Application.Main.Dto.Finaceiros.Pagamentos.ParcelaReceber;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Finaceiros.Caixas;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto.Venda.NotaSaida;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Interface;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
    public partial class ParcelaRecebimentoCartao : ParcelaRecebimento, IParcelaRecebimentoTaxa
    {
        /// <summary>
        /// Only ComValor writes this field and only Build reads it. Setting it does not change
        /// base.Valor, so ValorTaxa and ValorTotal on this instance stay the same.
        /// </summary>
        private decimal valorParcela;

        public virtual string DescricaoRede { get; protected set; }

        public virtual Taxa TaxaRede { get; protected set; }

        public virtual ObjectId PessoaDocumentoFiscalReferencia { get; protected set; }

        public virtual string PessoaDocumentoFiscalNome { get; protected set; }

        public override decimal ValorTotal
        {
            get
            {
                // Net amount after the network fee. For example, a Valor of 200 with a 2.5 percent
                // rate gives a fee of 5.00 and a total of 195.00.
                return base.Valor - ValorTaxa;
            }
        }

        public virtual decimal ValorTaxa
        {
            get
            {
                // Without a network rate there is no fee, so ValorTotal equals Valor.
                if (TaxaRede != null)
                {
                    if (TaxaRede.TipoTaxa == TipoTaxa.Percentual)
                        return HelperDecimal.ArredondarParaDuasCasasDecimais((base.Valor * TaxaRede.PercentualTaxa) / new decimal(100));
                    // For a non-percentual rate, PercentualTaxa is used as a fixed amount, and
                    // only when Valor is strictly greater than it. A Valor of 10 with a fixed rate
                    // of 10 yields a fee of zero.
                    if (base.Valor > TaxaRede.PercentualTaxa)
                        return HelperDecimal.ArredondarParaDuasCasasDecimais(TaxaRede.PercentualTaxa);
                }
                return decimal.Zero;
            }
        }

        public virtual string Operacao
        {
            get
            {
                // Both plain debit and installment debit report "Débito". Any other rate reports
                // "Crédito", and a missing rate reports "Indefinida".
                if (TaxaRede != null)
                {
                    if (TaxaRede.Debito)
                        return "Débito";
                    else if (TaxaRede.DebitoParcelado)
                        return "Débito";
                    return "Crédito";
                }
                return "Indefinida";
            }
        }

        public virtual string ObterEspecieTipoCartao
        {
            get
            {
                // Takes the most recent history entry whose payment species is a card species, so
                // later entries override earlier ones.
                var historico = this.Historico.LastOrDefault(x => x.EspeciePagamento as EspeciePagamentoCartao != null);

                var especie = historico?.EspeciePagamento?.To<EspeciePagamentoCartao>();

                // If no history entry has a card species, the description falls back to the
                // rate-based Operacao text.
                if (especie.IsNull()) return Operacao;

                return especie.TipoCartao.RetornarDescricao();
            }
        }
        
        public virtual bool IsCarteiraDigital
        {
            get
            {
                // Fixed answers for this type: it is a card and not a digital wallet.
                return false;
            }
        }

        public virtual bool IsCartao
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The fluent setters change this instance and return it, so calls can be chained before
        /// Build.
        /// </summary>
        public virtual ParcelaRecebimentoCartao ComOrdem(int ordem)
        {
            base.Ordem = ordem;
            return this;
        }

        public virtual ParcelaRecebimentoCartao ComVencimento(DateTime vencimento)
        {
            base.Vencimento = vencimento;
            return this;
        }

        public virtual ParcelaRecebimentoCartao ComValor(decimal valor)
        {
            valorParcela = valor;
            return this;
        }

        public virtual ParcelaRecebimentoCartao Build()
        {
            // Copies the current base fields plus the network and fiscal data into a new instance,
            // using valorParcela as the value and 0 as Referencia. If ComValor was never called,
            // the built installment has a value of zero.
            return new ParcelaRecebimentoCartao(base.Ordem, base.Descricao,
                                base.Documento, base.Pessoa, base.DataEmissao,
                                base.Vencimento, valorParcela, base.EspeciePagamento,
                                base.PlanoConta, base.CentroCusto, base.Conta, base.NomeUsuario, base.Empresa,
                                0,
                                DescricaoRede,
                                TaxaRede,
                                PessoaDocumentoFiscalReferencia,
                                PessoaDocumentoFiscalNome,
                                base.Observacao, base.ContratoReferenciaFaturaFiscal,
                                base.MovimentacaoReferenciaFaturaFiscal, base.IdDePagar,
                                true, default(TimeSpan), default(ObjectId));
        }

        protected override Parcela CriarParcela(Historico historico, string nomeUsuario)
        {
            // Unlike Build, this keeps base.Referencia. It takes the value from
            // historico.ObterValorEstorno(), and the species, plan, cost center, account and
            // company from the history entry. The user comes from the nomeUsuario argument.
            return new ParcelaRecebimentoCartao(base.Ordem, base.Descricao,
                               base.Documento, base.Pessoa, base.DataEmissao,
                               base.Vencimento, historico.ObterValorEstorno(), historico.EspeciePagamento,
                               historico.PlanoConta, historico.CentroCusto, historico.Conta, nomeUsuario, historico.Empresa,
                               base.Referencia,
                               this.DescricaoRede,
                               this.TaxaRede,
                               this.PessoaDocumentoFiscalReferencia,
                               this.PessoaDocumentoFiscalNome,
                               base.Observacao, base.ContratoReferenciaFaturaFiscal,
                               base.MovimentacaoReferenciaFaturaFiscal, base.IdDePagar,
                               true, default(TimeSpan), default(ObjectId));
        }

        #region Método Construtor

        /// <summary>
        /// Leaves every property at its default, so TaxaRede is null, ValorTaxa is zero and
        /// Operacao is "Indefinida" until the values are set.
        /// </summary>
        public ParcelaRecebimentoCartao()
        {

        }

        #endregion
    }
}
