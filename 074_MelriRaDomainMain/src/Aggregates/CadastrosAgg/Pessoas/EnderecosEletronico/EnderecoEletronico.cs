/*
 * Abstract base for electronic addresses. Its constructor checks the address length and turns a
 * blank contact into null, and only subclasses can set either value afterwards.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico
{
    public abstract class EnderecoEletronico
    {
        public virtual string Endereco { get; protected set; }

        public virtual string Contato { get; protected set; }

        protected EnderecoEletronico(string endereco, string contato)
        {
            // GetType().Name puts the concrete subclass, such as Email, into the error message.
            AssertionConcern.AssertArgumentLength(endereco, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Endereco), GetType().Name));

            Endereco = endereco;

            // An empty or whitespace-only contact, for example "  ", is stored as null.
            if (string.IsNullOrWhiteSpace(contato))
                contato = null;

            Contato = contato;
        }

        public EnderecoEletronico()
        { }
    }
}
