/*
 * Holds a snapshot of one supplier taking part in a quotation: a reference id plus name, document,
 * email, state, tax regime, last purchase date and phone. Values are set through the validating
 * constructor, and outside code can only read them.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class FornecedorCotacao
    {
        public FornecedorCotacao(ObjectId pessoaReferencia, string nome, string documento, string email, string siglaUf,
            RegimeTributario regimeTributario, DateTime dataUltimaCompra = new DateTime(), string telefone = null)
        {
            // Only the reference id and the name are checked, and both checks run before any
            // property is assigned. Document, email, state, regime and phone may be null or empty.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(pessoaReferencia), "O fornecedor participante da cotação não foi informado.");
            AssertionConcern.AssertArgumentNotEmpty(nome, "O nome do fornecedor participante da cotação não foi informado.");

            PessoaReferencia = pessoaReferencia;
            Nome = nome;
            Documento = documento;
            Email = email;
            SiglaUf = siglaUf;
            RegimeTributario = regimeTributario;
            // An omitted date stays default(DateTime) and is not replaced with the current time.
            DataUltimaCompra = dataUltimaCompra;
            Telefone = telefone;
        }

        /// <summary>
        /// Leaves every property at its type default and runs none of the checks above.
        /// </summary>
        public FornecedorCotacao()
        {
        }

		public virtual ObjectId PessoaReferencia { get; protected set; }
	
		public virtual string Nome { get; protected set; }
	
		public virtual string Documento { get; protected set; }
	
		public virtual string Email { get; protected set; }
	
		public virtual string SiglaUf { get; protected set; }
	
		public virtual RegimeTributario RegimeTributario { get; protected set; }
	
		public virtual DateTime DataUltimaCompra { get; protected set; }
	
		public virtual string Telefone { get; protected set; }

        /// <summary>
        /// Null, empty or whitespace-only values count as absent, so an email of " " gives false.
        /// The phone uses the same rule.
        /// </summary>
        public virtual bool PossuiEmail { get => !string.IsNullOrWhiteSpace(Email); }
        public virtual bool PossuiTelefone { get => !string.IsNullOrWhiteSpace(Telefone); }
    }
}
