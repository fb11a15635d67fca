/*
 * Defines the profession entity stored under the collection name Profissoes. Its validating
 * constructor checks the description, keeps it, and registers each whitespace-separated word of it
 * as search information through the base entity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes
{
    [CollectionName("Profissoes")]
    public class Profissao : MelriRa.Domain.Core.Entity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Profissao(String descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(ativo, versao, id)
        {
            // Rejects an empty description before anything is assigned. The upper bound is
            // Int32.MaxValue, so only the minimum of 1 actually limits the length.
            AssertionConcern.AssertArgumentLength(
                descricao,
                minimumLength: 1,
                maximumLength: Int32.MaxValue,
                messageLength: String.Format(Domain.Main.Resources.Messages.exception_Invalido, "Descricao", this.GetType().Name));

            this.Descricao = descricao;

            // Reads the property just set, so it must follow the assignment; "Auxiliar de cozinha"
            // adds the three words Auxiliar, de and cozinha.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Profissao()
        {
        }

        public virtual String Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
    }
}
