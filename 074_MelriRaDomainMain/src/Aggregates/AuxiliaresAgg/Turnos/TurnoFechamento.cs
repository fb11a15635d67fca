/*
 * Records the amounts counted for each payment method when a shift is closed, plus a timestamp, a
 * free-text note and the stock closing entries, and derives a grand total from them. A fluent
 * builder gathers each value into private fields, and its Criar call passes them by position to
 * the full constructor. Any value never set keeps its default: zero for amounts, DateTime.MinValue
 * for the timestamp and null for the note and stock list. ObterPropriedadesComValorInformado uses
 * reflection and a name-to-label table to report only the payment amounts greater than zero.
 */
using MelriRa.Domain.Core;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Reflection;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoFechamento
    {
        /// <summary>
        /// Parameter order differs from property order: observacao sits between outrasEspecies and
        /// carteirasDigitais, and creditoLoja comes after prazo. Since most parameters are
        /// decimals, swapping two of them still compiles, so Criar must keep this exact order.
        /// </summary>
        public TurnoFechamento(DateTime dataHora, decimal dinheiro, decimal cartao, decimal cheque, decimal vale, decimal depositoBancario, decimal ted, decimal doc, 
        decimal valePresente, decimal outrasEspecies, string observacao, decimal carteirasDigitais, decimal prazo, decimal creditoLoja, IEnumerable<EstoqueFechamento> estoquesFechamento)
        {
            DataHora = dataHora;
            Dinheiro = dinheiro;
            Cartao = cartao;
            Cheque = cheque;
            Vale = vale;
            DepositoBancario = depositoBancario;
            Ted = ted;
            Doc = doc;
            ValePresente = valePresente;
            OutrasEspecies = outrasEspecies;
            Observacao = observacao;
            CarteirasDigitais = carteirasDigitais;
            Prazo = prazo;
            EstoquesFechamento = estoquesFechamento;
            CreditoLoja = creditoLoja;
        }

        /// <summary>
        /// Leaves every amount at zero, DataHora at DateTime.MinValue and the note and stock list
        /// null.
        /// </summary>
        public TurnoFechamento()
        {
        }

        public virtual IEnumerable<EstoqueFechamento> EstoquesFechamento{ get; protected set; }
        /// <summary>
        /// For each public property, looks up its name among the table keys and keeps the pair only
        /// when the amount is above zero, so zero and negative amounts are dropped. Results follow
        /// the order in which reflection returns the properties, not the table order. Example:
        /// Dinheiro 50, Cartao 0, Ted 10 gives ("Dinheiro","Dinheiro") and ("Ted","TED").
        /// </summary>
        public virtual IEnumerable<KeyValuePair<string, string>> ObterPropriedadesComValorInformado()
        {
            var propriedades = new List<KeyValuePair<string, string>>();

            foreach (var propriedade in this.GetType().GetProperties().ToList())
            {
                // FirstOrDefault on no match yields a default pair whose Key is null, which the
                // next check filters out; the table is rebuilt on every iteration.
                var propriedadeMontada = this.PropriedadesParaMetodoPagamento().FirstOrDefault(x => x.Key.Equals(propriedade.Name));

                // The decimal cast holds only because every name in the table is a decimal
                // property; Total, DataHora and the other properties never reach it because they
                // have no table entry.
                if (propriedadeMontada.Key.IsNotNull() && (decimal)propriedade.GetValue(this) > 0)
                {
                    propriedades.Add(propriedadeMontada);
                }
            }

            return propriedades;
        }

        /// <summary>
        /// Keys must match property names exactly, and values are display labels. A new payment
        /// property is reported only if it is added here, and it is summed only if it is also added
        /// to Total.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> PropriedadesParaMetodoPagamento()
        {
            return new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string,string>("Dinheiro", "Dinheiro"),
                new KeyValuePair<string,string>("Cartao", "Cartão"),
                new KeyValuePair<string,string>("Cheque", "Cheque"),
                new KeyValuePair<string,string>("Vale", "Vale"),
                new KeyValuePair<string,string>("DepositoBancario", "Depósito bancário"),
                new KeyValuePair<string,string>("Ted", "TED"),
                new KeyValuePair<string,string>("Doc", "DOC"),
                new KeyValuePair<string,string>("ValePresente", "Vale Presente"),
                new KeyValuePair<string,string>("OutrasEspecies", "Outras espécies"),
                new KeyValuePair<string,string>("CarteirasDigitais", "Carteira Digital"),
                new KeyValuePair<string,string>("CreditoLoja", "Crédito loja"),
                new KeyValuePair<string,string>("Prazo", "Prazo"),
            };
        }

        public virtual DateTime DataHora { get; protected set; }
        public virtual decimal Dinheiro { get; protected set; }
        public virtual decimal Cartao { get; protected set; }
        public virtual decimal Cheque { get; protected set; }
        public virtual decimal Vale { get; protected set; }
        public virtual decimal DepositoBancario { get; protected set; }
        public virtual decimal Ted { get; protected set; }
        public virtual decimal Doc { get; protected set; }
        public virtual decimal ValePresente { get; protected set; }
        public virtual decimal OutrasEspecies { get; protected set; }
        public virtual decimal CreditoLoja { get; protected set; }
        public virtual decimal CarteirasDigitais { get; protected set; }
        public virtual decimal Prazo { get; protected set; }
        /// <summary>
        /// Adds all twelve payment amounts, for example Dinheiro 100, Cartao 50.25 and Prazo 20
        /// with the rest zero give 170.25.
        /// </summary>
        public virtual decimal Total => (this.Dinheiro + Cartao + Cheque + Vale + DepositoBancario + Ted + Doc + ValePresente + OutrasEspecies + CarteirasDigitais + Prazo + CreditoLoja);
        public virtual string Observacao { get; protected set; }
    }

    /// <summary>
    /// Setters can be called in any order and repeated, and the last call wins. Each Criar call
    /// builds a new instance from the current field values.
    /// </summary>
    public class TurnoFechamentoBuilder 
    {
        private decimal cartao;
        private decimal cheque;
        private DateTime dataHora;
        private decimal dinheiro;
        private string observacao;
        private decimal vale;
        private decimal depositoBancario;
        /// <summary>
        /// The fields prefixed with total feed the Ted, Doc, ValePresente, OutrasEspecies,
        /// CarteirasDigitais, Prazo and CreditoLoja amounts.
        /// </summary>
        private decimal totalTed;
        private decimal totalDoc;
        private decimal totalValePresente;
        private decimal totalOutrasEspecies;
        private decimal totalCarteirasDigitais;
        private decimal totalPrazo;
        private decimal totalCreditoLoja;
        private IEnumerable<EstoqueFechamento> estoquesFechamento;

        public virtual TurnoFechamentoBuilder SetarDataHora(DateTime dataHora)
        {
            this.dataHora = dataHora;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarDinheiro(decimal dinheiro)
        {
            this.dinheiro = dinheiro;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarCartao(decimal cartao)
        {
            this.cartao = cartao;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarCheque(decimal cheque)
        {
            this.cheque = cheque;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarVale(decimal vale)
        {
            this.vale = vale;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarDepositoBancario(decimal depositoBancario)
        {
            this.depositoBancario = depositoBancario;
            return this;
        }
         
        public virtual TurnoFechamentoBuilder SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalTed(decimal totalTed)
        {
            this.totalTed = totalTed;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalDoc(decimal totalDoc)
        {
            this.totalDoc = totalDoc;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalValePresente(decimal totalValePresente)
        {
            this.totalValePresente = totalValePresente;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalOutrasEspecies(decimal totalOutrasEspecies)
        {
            this.totalOutrasEspecies = totalOutrasEspecies;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalCarteirasDigitais(decimal totalCarteirasDigitais)
        {
            this.totalCarteirasDigitais = totalCarteirasDigitais;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalPrazo(decimal totalPrazo)
        {
            this.totalPrazo = totalPrazo;
            return this;
        }

        public virtual TurnoFechamentoBuilder SetarTotalCreditoLoja(decimal totalCreditoLoja)
        {
            this.totalCreditoLoja = totalCreditoLoja;
            return this;
        }

        /// <summary>
        /// Stores the given sequence reference, so instances built afterwards share it.
        /// </summary>
        public virtual TurnoFechamentoBuilder SetarEstoquesFechamento(IEnumerable<EstoqueFechamento> estoquesFechamento)
        {
            this.estoquesFechamento = estoquesFechamento;
            return this;
        }

        /// <summary>
        /// Arguments are listed in the constructor's positional order, which is why observacao
        /// appears in the middle.
        /// </summary>
        public virtual TurnoFechamento Criar()
        {
            return new TurnoFechamento(dataHora, dinheiro, cartao, cheque, vale, depositoBancario, totalTed, totalDoc, totalValePresente, totalOutrasEspecies, observacao, totalCarteirasDigitais, totalPrazo, totalCreditoLoja, estoquesFechamento);
        }
    }
}
