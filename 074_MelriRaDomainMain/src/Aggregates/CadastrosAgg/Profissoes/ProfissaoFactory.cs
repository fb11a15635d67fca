/*
 * Fluent builder for Profissao: SetarDescricao stores the description and returns the same factory
 * for chaining, and Criar passes it with the inherited Ativo, Versao and Id to the validating
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes
{
    public class ProfissaoFactory : FactoryEntityBase<ProfissaoFactory>
    {
        String descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProfissaoFactory SetarDescricao(String descricao)
        {
            this.descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Profissao Criar()
        {
            return new Profissao(this.descricao, Ativo, Versao, Id);
        }
    }
}
