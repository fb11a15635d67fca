/*
 * Holds the name and document of a person tied to a cheque. Criar goes through the protected
 * constructor, which checks that each value has a length from 1 up to int.MaxValue before it is
 * assigned. The public parameterless constructor skips these checks and leaves both properties
 * null.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class PessoaCheque
    {
        protected PessoaCheque(string nome, string documento)
        {
            // Nome is checked and stored before Documento is checked, so an invalid document stops
            // construction after the name is already set.
            AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(PessoaCheque), this.GetType().Name));
            Nome = nome;
            AssertionConcern.AssertArgumentLength(documento, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(PessoaCheque), this.GetType().Name));
            Documento = documento;
        }

        /// <summary>
        /// The only public way shown to obtain a validated instance.
        /// </summary>
        public static PessoaCheque Criar(string nome, string documento)
        {
            return new PessoaCheque(nome, documento);
        }
       
        public virtual string Nome { get; private set; }

        public virtual string Documento { get; private set; }


        #region Construtores

        /// <summary>
        /// Skips all validation, so Nome and Documento stay null.
        /// </summary>
        public PessoaCheque()
        {

        }

        #endregion
    }
}
