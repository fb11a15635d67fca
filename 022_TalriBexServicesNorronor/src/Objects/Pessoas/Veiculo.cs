/*
 * Holds vehicle data copied from a carrier record: plate, ANTT code and state. Each field keeps
 * its first non-empty value, so applying a second carrier only fills the fields that are still
 * missing. Values are stored as given, with no cleaning.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class Veiculo
    {
        public void SetarVeiculo(TTransportadora transportadora)
        {
            this.SetarPlaca(transportadora.placaveiculo);
            this.SetarAntt(transportadora.codigoantt);
            // The state comes from the carrier's address UF, not from a field of its own for the
            // vehicle.
            this.SetarUf(transportadora.uf);
        }

        private void SetarPlaca(string placa)
        {
            if (this.Placa.IsNotNullOrEmpty())
                return;

            if (string.IsNullOrEmpty(placa))
                return;

            this.Placa = placa;
        }

        private void SetarAntt(string antt)
        {
            if (this.Antt.IsNotNullOrEmpty())
                return;

            if (string.IsNullOrEmpty(antt))
                return;

            this.Antt = antt;
        }

        private void SetarUf(string uf)
        {
            if (this.Uf.IsNotNullOrEmpty())
                return;

            if (string.IsNullOrEmpty(uf))
                return;

            this.Uf = uf;
        }

        public string Placa { get; private set; }

        public string Antt { get; private set; }

        public string Uf { get; private set; }
    }
}
