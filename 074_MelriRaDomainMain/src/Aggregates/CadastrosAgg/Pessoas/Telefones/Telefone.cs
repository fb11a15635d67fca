/*
 * Abstract phone base holding a number and a contact. Subtypes extend its text form, and an update
 * copies the number from another phone.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones
{
    public abstract class Telefone
    {
        public virtual string Numero { get; protected set; }
        public virtual string Contato { get; protected set; }

        /// <summary>
        /// A null Contato formats as empty, so Numero "5555" gives "5555 " with a trailing space.
        /// </summary>
        public virtual string ToText => string.Format("{0} {1}", Numero, Contato);

        protected Telefone(string numero, string contato = null)
        {
            AssertionConcern.AssertArgumentLength(numero, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Numero), GetType().Name));

            Numero = numero;
            Contato = HelperString.IsEmptyUseNull(contato);
        }

        public virtual void AtualizarTelefone(Telefone telefone)
        {
            // Only Numero is copied, and Contato is left unchanged.
            Numero = telefone.Numero;
        }

        public Telefone()
        { }
    }
}
