/*
 * Fluent builder: callers chain SetarDescricao and then call Criar, which passes the stored
 * description and the inherited Id to MaterialAro's constructor.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MateriaisAro
{
    public class MaterialAroFactory : EntityBaseFactory<MaterialAroFactory>
    {
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaterialAroFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaterialAro Criar()
        {
            // The constructor's length check rejects an unset or empty description here.
            return new MaterialAro(_descricao, Id);
        }
    }
}
