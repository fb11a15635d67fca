/*
 * Maps a numeric code to a new transport option instance on each call. Values 1 to 8 each pick a
 * fixed subclass, and every other value, including 0 and negatives, falls back to Pe.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class MeioTransporteFactory
    {
        public MeioTransporte Criar(int raca)
        {
            switch (raca)
            {
                case 1: return new Pe();
                case 2: return new Onibus();
                case 3: return new Automovel();
                case 4: return new Aviao();
                case 5: return new Moto();
                case 6: return new NavioBarco();
                case 7: return new Trem();
                case 8: return new Bicicleta();
                default: return new Pe();
            }
        }
    }
}
