/*
 * Fluent builder that gathers a description and an abbreviation through chainable setters, then
 * passes them with the inherited Id into a new UnidadeMedida.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida
{
    public class UnidadeMedidaFactory : EntityBaseFactory<UnidadeMedidaFactory>
    {
        private string _descricao;
        private string _sigla;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeMedidaFactory SetarDescricao(string descricao)
        {
            this._descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeMedidaFactory SetarSigla(string sigla)
        {
            this._sigla = sigla;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeMedida Criar()
        {
            // Setters may be called in any order or skipped; a skipped field reaches the
            // constructor as null, and calling Criar twice builds two separate objects from the
            // same values.
            return new UnidadeMedida(this._descricao, this._sigla, this.Id);
        }
    }
}
