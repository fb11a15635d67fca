/*
 * Lists the known OrientacaoDanfe types and looks one up by Codigo. The constants give integer
 * codes by name, and ObterPorCodigo scans the Dados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public static class OrientacoesDanfe
    {
        public const int DanfeNormalRetrato = 1;
        public const int DanfeNormalPaisagem = 2;
        public const int DanfeSimplificado = 3;
        public const int DanfeNFCe = 4;
        public const int DanfeSimplificadoTipo2 = 6;

        public static IReadOnlyCollection<OrientacaoDanfe> Dados
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read builds a new set of five new instances, so every ObterPorCodigo call
                // allocates them again. A caller changing the result cannot affect later reads.
                return new HashSet<OrientacaoDanfe>
                {
                    new DanfeNormalRetrato(),
                    new DanfeNormalPaisagem(),
                    new DanfeSimplificado(),
                    new DanfeNFCe(),
                    new DanfeSimplificadoTipo2()
                };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrientacaoDanfe ObterPorCodigo(int codigo)
        {
            // Returns null when no entry's Codigo equals the argument, so callers must handle a
            // missing code.
            return Dados.FirstOrDefault(x => x.Codigo == codigo);
        }
    }
}
