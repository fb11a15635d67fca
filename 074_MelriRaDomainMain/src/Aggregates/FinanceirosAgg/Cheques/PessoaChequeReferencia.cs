using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public partial class PessoaChequeReferencia : PessoaCheque
    {
        #region Constructor
            /// <summary>
            /// Construtor utilizado para a persistência
            /// </summary>
            public PessoaChequeReferencia()
            {
            
            }
        #endregion

        #region Properties
            /// <summary>
            /// Valor identificador desta entidade
            /// </summary>
            public virtual ObjectId Id { get; protected set; }
        #endregion

        #region Methods
            /// <summary>
            /// Cria uma PessoaReferencia com base no Nome, CPF/CNPJ e Id informados
            /// </summary>
            /// <param name="nome"></param>
            /// <param name="documento"></param>
            /// <param name="id"></param>
            /// <returns></returns>
            public static PessoaChequeReferencia Criar(String nome, String documento, ObjectId id)
            {
                // No validation here: the name, document and id are passed as given, so an empty
                // ObjectId or null name produce a reference that still looks valid to callers. Use
                // the Pessoa overload when the formatted CPF/CNPJ should come from the registered
                // person.
                return new PessoaChequeReferencia(nome, documento, id);
            }

            /// <summary>
            /// Cria uma PessoaReferencia com base na Pessoa informada
            /// </summary>
            /// <param name="pessoa"></param>
            /// <returns></returns>
            public static PessoaChequeReferencia Criar(CadastrosAgg.Pessoas.Pessoa pessoa)
            {
                // A missing person yields a null reference rather than an exception, so callers
                // must check the result before using it. Otherwise the reference copies the name,
                // the formatted CPF/CNPJ and the id at this moment; later edits to the person are
                // not reflected in it.
                if (HelperObject.IsNull(pessoa))
                    return null;
                else
                    return new PessoaChequeReferencia(pessoa.Nome, pessoa.CpfCnpjFormatado, pessoa.Id);
            }
        #endregion
    }
}
