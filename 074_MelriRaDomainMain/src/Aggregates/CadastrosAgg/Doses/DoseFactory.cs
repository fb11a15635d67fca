/*
 * Fluent builder for Dose: SetarDescricao stores the description and Criar combines it with the
 * base factory's Id, so Dose's length check runs only when Criar is called.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses
{
    public class DoseFactory : EntityBaseFactory<DoseFactory>
    {
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DoseFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Dose Criar()
        {
            return new Dose(_descricao, Id);
        }
    }
}
