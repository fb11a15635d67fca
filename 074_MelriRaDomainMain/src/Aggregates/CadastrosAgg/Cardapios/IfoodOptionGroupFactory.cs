/*
 * Collects a product Id and an iFood Id through chained Setar calls, then Criar chooses the
 * concrete option group from one flag.
 */
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class IfoodOptionGroupFactory : EntityBaseFactory<IfoodOptionGroupFactory>
    {
        /// <summary>
        /// Both fields keep their last values across Criar calls, so one factory can build several
        /// groups. Fields never set stay ObjectId.Empty and null.
        /// </summary>
        private ObjectId _produtoEmpresaReferencia;
        private string _idIfood;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodOptionGroupFactory SetarProdutoEmpresaReferencia(ObjectId produtoEmpresaReferencia)
        {
            this._produtoEmpresaReferencia = produtoEmpresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodOptionGroupFactory SetarIdIfood(string idIfood)
        {
            this._idIfood = idIfood;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodOptionGroup Criar(bool adicional)
        {
            // false gives an Observacao and true an Adicional. For example, Criar(true) after
            // SetarIdIfood("x") yields an Adicional that receives "x" as its second argument.
            if (!adicional)
                return new Observacao(_produtoEmpresaReferencia, _idIfood);

            return new Adicional(_produtoEmpresaReferencia, _idIfood);
        }
    }
}
