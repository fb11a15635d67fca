using MelriRa.Domain.Core;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposTratamento
{
    /// <summary>
    /// Fluent builder: SetarDescricao stores the description and returns the same factory for
    /// chaining. Criar then builds a TipoTratamento from it plus the inherited Ativo, Versao and
    /// Id.
    /// </summary>
    public class TipoTratamentoFactory : FactoryEntityBase<TipoTratamentoFactory>
    {
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoTratamentoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoTratamento Criar()
        {
            return new TipoTratamento(_descricao, Ativo, Versao, Id);
        }
    }

}
