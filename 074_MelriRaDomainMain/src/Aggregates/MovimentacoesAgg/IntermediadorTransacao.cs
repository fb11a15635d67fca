/*
 * Builds a transaction intermediary holding a CNPJ and an identifier: Criar yields an empty
 * instance, and each Com method validates its argument, writes it onto the current instance and
 * returns a fresh copy from Build, so the two calls chain in either order.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helpers.ObjectHelpers;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class IntermediadorTransacao
    {
        public virtual string Cnpj { get; protected set; }
        public virtual string Identificador { get; protected set; }

        private IntermediadorTransacao()
        {
        }

        private IntermediadorTransacao(string cnpj, string identificador)
        {
            this.Cnpj = cnpj;
            this.Identificador = identificador;
        }

        public static IntermediadorTransacao Criar()
        {
            return new IntermediadorTransacao();
        }

        /// <summary>
        /// Copies both current values into a new instance; the object this is called on keeps them
        /// too, since the Com methods set them on it first.
        /// </summary>
        public virtual IntermediadorTransacao Build()
        {
            return new IntermediadorTransacao(Cnpj, Identificador);
        }

        public virtual IntermediadorTransacao ComCnpj(string cnpj)
        {
            // The null assertion comes before the length test, which reads cnpj.Length; exactly 14
            // characters pass, so a bare 14-digit string is accepted while the 18-character dotted
            // and slashed form fails.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(cnpj, string.Format(Messages.exception_NaoPodeSerNulo, "Cnpj", GetType().Name));

            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(cnpj.Length == 14, string.Format(Messages.exception_Invalido, "Cnpj", GetType().Name));

            this.Cnpj = cnpj;
            return Build();
        }

        public virtual IntermediadorTransacao ComIdentificador(string identificador)
        {
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(identificador, string.Format(Messages.exception_NaoPodeSerNulo, "Identificador", GetType().Name));
            // Accepted identifiers are 2 to 60 characters inclusive: length 1 or 61 fails.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(identificador.Length >= 2, string.Format(Messages.exception_Invalido, "Identificador", GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(identificador.Length <= 60, string.Format(Messages.exception_Invalido, "Identificador", GetType().Name));

            this.Identificador = identificador;
            return Build();
        }
    }
}
