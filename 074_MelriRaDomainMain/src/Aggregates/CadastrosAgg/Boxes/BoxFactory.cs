/*
 * A fluent builder for Box: SetarDescricao stores the description and returns the factory for
 * chaining. Criar builds a Box from it plus the base's Ativo, Versao and Id.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes
{
    public class BoxFactory : FactoryEntityBase<BoxFactory>
    {
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BoxFactory SetarDescricao(string descricao)
        {
			_descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Box Criar()
		{
            // The Box constructor's length assertion runs here, not in SetarDescricao.
            return new Box(_descricao, Ativo, Versao, Id);
        }
    }
}
