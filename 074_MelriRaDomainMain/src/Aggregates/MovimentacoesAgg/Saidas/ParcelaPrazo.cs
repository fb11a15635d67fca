/*
 * Describes one installment of a term payment: order, due date, reference, amount, interest rate,
 * account, note, a boleto flag and a payment kind code. Instances come only from Criar. Each Com
 * method writes its value onto the current object and then returns a fresh copy of all nine
 * properties made by NovaInstancia, so calls can be chained.
 */
using System;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public partial class ParcelaPrazo : IParcela
    {
        /// <summary>
        /// Setters are protected, so outside code can change these values only through the Com
        /// methods.
        /// </summary>
        public virtual int Ordem { get; protected set; }
        public virtual DateTime Vencimento { get; protected set; }
        public virtual long Referencia { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual decimal TaxaJuro { get; protected set; }
        public virtual Conta Conta { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool GerarBoleto { get; protected set; }
        public virtual int CodigoEspeciePagamento { get; protected set; }

        #region Construtor Privado

        /// <summary>
        /// Runs DefaultValues before anything else, so every instance, including copies, starts
        /// from those defaults.
        /// </summary>
        private ParcelaPrazo()
            : base()
        {
            this.DefaultValues();
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Chains to the parameterless constructor first, so the assignments below override any
        /// defaults it set.
        /// </summary>
        private ParcelaPrazo(int ordem, DateTime vencimento, long referencia, decimal valor,
                            Conta conta, decimal taxaJuro, string observacao,
                            bool gerarBoleto, int codigoEspeciePagamento)
            : this()
        {
            this.Ordem = ordem;
            this.Vencimento = vencimento;
            this.Referencia = referencia;
            this.Valor = valor;
            this.Conta = conta;
            this.TaxaJuro = taxaJuro;
            this.Observacao = observacao;
            this.GerarBoleto = gerarBoleto;
            this.CodigoEspeciePagamento = codigoEspeciePagamento;
        }

        #endregion

        #region Criar

        /// <summary>
        /// Returns an instance holding only the defaults; callers fill in the fields through the
        /// Com methods.
        /// </summary>
        public static ParcelaPrazo Criar()
        {
            return new ParcelaPrazo();
        }

        #endregion

        #region Alterar
        /// <summary>
        /// Writes onto this object, then returns a separate copy. For example, q = p.ComValor(100m)
        /// leaves both p.Valor and q.Valor at 100; a later p.ComOrdem(2) changes p but leaves q at
        /// its old Ordem.
        /// </summary>
        public virtual ParcelaPrazo ComOrdem(int ordem)
        {
            this.Ordem = ordem;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComVencimento(DateTime vencimento)
        {
            this.Vencimento = vencimento;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComReferencia(long referencia)
        {
            this.Referencia = referencia;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComValor(decimal valor)
        {
            this.Valor = valor;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComTaxaJuro(decimal taxaJuro)
        {
            this.TaxaJuro = taxaJuro;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComConta(Conta conta)
        {
            this.Conta = conta;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComObservacao(string observacao)
        {
            this.Observacao = observacao;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComGerarBoleto(bool gerarBoleto)
        {
            this.GerarBoleto = gerarBoleto;
            
            return this.NovaInstancia();
        }

        public virtual ParcelaPrazo ComCodigoEspeciePagamento(int codigoEspeciePagamento)
        {
            this.CodigoEspeciePagamento = codigoEspeciePagamento;
            
            return this.NovaInstancia();
        }

        /// <summary>
        /// Passes all nine properties to the full constructor, so the copy matches this object as
        /// it stands after the latest change.
        /// </summary>
        private ParcelaPrazo NovaInstancia()
        {
            return new ParcelaPrazo(this.Ordem, this.Vencimento, this.Referencia, this.Valor, this.Conta, this.TaxaJuro, this.Observacao, this.GerarBoleto, this.CodigoEspeciePagamento);
        }
        #endregion
    }
}
