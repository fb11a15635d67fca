/*
 * Builds the key text for a municipal tax entry from its Iss value alone.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafTributacaoMunicipalLayout : ChavePafLayout<TributacaoMunicipal>
    {
        public ChavePafTributacaoMunicipalLayout(TributacaoMunicipal tributacaoMunicipal)
            : base(tributacaoMunicipal)
        {
        }

        public override string Layout
        {
            // Uses Iss's default ToString with no format, so the result follows whatever that type
            // prints by default.
            get { return Entity.Iss.ToString(); }
        }
    }
}
