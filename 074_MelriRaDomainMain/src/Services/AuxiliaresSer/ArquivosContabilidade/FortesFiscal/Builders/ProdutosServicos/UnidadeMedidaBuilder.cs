/*
 * Gathers unit-of-measure records on one shared instance and maps them to Und entries for the
 * Fortes fiscal file. GetInstance creates that instance lazily, AdicionarUnidadeMedida adds units
 * that are unique by Id, and Build converts them. Nothing here clears the list, so earlier
 * additions carry into later builds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Builders;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ProdutosServicos
{
    public class UnidadeMedidaBuilder
    {
        public static UnidadeMedidaBuilder _instancia;
        public virtual IList<UnidadeMedida> UnidadesMedida { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UnidadeMedidaBuilder()
        {
            UnidadesMedida = new List<UnidadeMedida>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public static UnidadeMedidaBuilder GetInstance()
        {
            // Only the first call constructs the builder; later calls return the same object with
            // the units already added.
            return _instancia ?? (_instancia = new UnidadeMedidaBuilder());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public virtual UnidadeMedidaBuilder AdicionarUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            if (unidadeMedida == null)
            {
                return this;
            }

            // Null input and repeated Ids are skipped, so the first unit added for an Id is kept.
            if (UnidadesMedida.Any(x => x.Id.Equals(unidadeMedida.Id)))
            {
                return this;
            }

            UnidadesMedida.Add(unidadeMedida);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Und> Build()
        {
            // Each unit keeps only its Sigla and Descricao; with no units added, the result is an
            // empty list.
            return UnidadesMedida.Select(x => Und.Criar().ComUnidadeMedida(x.Sigla).ComDescricao(x.Descricao)).ToListEmptyWhenNull();
        }
    }
}
