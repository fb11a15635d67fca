/*
 * Holds a home-delivery operation's courier CPF, courier name and address, filled in by chained
 * Com methods. Criar gives an empty instance. Each Com method writes its value onto the receiving
 * instance and then returns a fresh copy from Build. So both the receiver and the returned object
 * carry every value set so far.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class OperacaoComEntregaDomicilio
    {
        #region Propriedades

        public virtual string Cpf { get; protected set; }

        public virtual string NomeEntregador { get; protected set; }

        public virtual Endereco Endereco { get; protected set; } 
        #endregion

        #region Construtores

        /// <summary>
        /// Private, so callers start only from Criar, with all three properties null.
        /// </summary>
        private OperacaoComEntregaDomicilio() { }

        private OperacaoComEntregaDomicilio(string cpf, string nomeEntregador, Endereco endereco)
        {
            Cpf = cpf;
            NomeEntregador = nomeEntregador;
            Endereco = endereco;
        } 

        #endregion

        #region Metodos
        public static OperacaoComEntregaDomicilio Criar()
        {
            return new OperacaoComEntregaDomicilio();
        }

        /// <summary>
        /// Creates a new object from the current three values and leaves the receiver as it is.
        /// </summary>
        public virtual OperacaoComEntregaDomicilio Build()
        {
            return new OperacaoComEntregaDomicilio(Cpf, NomeEntregador, Endereco);
        }

        /// <summary>
        /// The argument, named cnpj, is stored in Cpf. Only null is checked, with a message naming
        /// Cpf and the runtime type; an empty or blank string is stored as given.
        /// </summary>
        public virtual OperacaoComEntregaDomicilio ComCpfEntregador(string cnpj)
        {
            AssertionConcern.AssertArgumentNotNull(cnpj, string.Format(Messages.exception_NaoPodeSerNulo, "Cpf", this.GetType().Name));

            Cpf = cnpj;

            return Build();
        }

        public virtual OperacaoComEntregaDomicilio ComNomeEntregador(string nomeEntregador)
        {
            AssertionConcern.AssertArgumentNotNull(nomeEntregador, string.Format(Messages.exception_NaoPodeSerNulo, "NomeEntregador", this.GetType().Name));

            NomeEntregador = nomeEntregador;

            return Build();
        }

        /// <summary>
        /// Unlike the other two setters, endereco gets no null check, so passing null clears the
        /// address.
        /// </summary>
        public virtual OperacaoComEntregaDomicilio ComEndereco(Endereco endereco)
        {
            Endereco = endereco;

            return Build();
        } 
        #endregion
    }
}
