/*
 * Holds only the description of a digital wallet for display. ComDescricao sets it on the current
 * instance and returns a new copy via Build, starting from the empty object that Criar returns.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class CarteiraDigitalShipayLocal
    {
        private CarteiraDigitalShipayLocal()
        {
        }

        private CarteiraDigitalShipayLocal(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; protected set; }

        protected CarteiraDigitalShipayLocal Build()
        {
            return new CarteiraDigitalShipayLocal(Descricao);
        }

        public static CarteiraDigitalShipayLocal Criar()
        {
            return new CarteiraDigitalShipayLocal();
        }

        public CarteiraDigitalShipayLocal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public override string ToString()
        {
            // Returns null when no description was set.
            return Descricao;
        }
    }
}
