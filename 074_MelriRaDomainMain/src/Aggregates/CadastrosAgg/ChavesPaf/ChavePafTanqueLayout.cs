/*
 * Builds the key text for a fuel tank by walking its pumps and each pump's nozzles and joining
 * their numbers.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafTanqueLayout : ChavePafLayout<Tanque>
    {
        public ChavePafTanqueLayout(Tanque tanque)
            : base(tanque)
        {
        }

        public override string Layout
        {
            get
            {
                // The tank number comes first, then each pump's number followed by the numbers of
                // all its nozzles, with no separators. For example, tank 1 with pump 2 (nozzles 3,
                // 4) and pump 5 (nozzle 6) gives "123456".
                string teste = Entity.Numero.ToStringOrEmpty();

                foreach (var bomba in Entity.Bombas)
                {
                    teste = teste + bomba.Numero.ToStringOrEmpty();
                    teste = bomba.Bicos.Aggregate(teste, (current, bico) => current + bico.Numero.ToStringOrEmpty());
                }

                return teste;
            }
        }
    }
}
