/*
 * Builds the key text for a PAF-ECF record by delegating to the layout of its inner Registro.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafRegistroLayout : ChavePafLayout<RegistroPafEcf>
    {
        public ChavePafRegistroLayout(RegistroPafEcf registro)
            : base(registro)
        {
        }

        public override string Layout
        {
            get
            {
                // Reading this property changes state: the record is marked with
                // SetarChaveValida(true) before Layout() runs, so the layout is built with the
                // flag already set.
                Entity.Registro.SetarChaveValida(true);
                return Entity.Registro.Layout();
            }
        }
    }
}
