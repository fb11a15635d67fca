/*
 * Maps a numeric tax-regime code to a new RegimeTributario subtype on each call. Only codes 1, 2,
 * 4 and 5 have their own subtypes.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.RegimesTributario {
    public class RegimeTributarioFactory {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RegimeTributario Criar(int codigo) {
            switch (codigo) {
                case 1: return new SimplesNacional();
                case 2: return new ExcessoSublimiteReceitaBruta();
                case 4: return new SimplesNacionalMei();
                case 5: return new SimplesNacionalMe();
                // Any other code, such as 3, 0 or a negative number, yields RegimeNormal.
                default: return new RegimeNormal();
            }
        }
    }
}
