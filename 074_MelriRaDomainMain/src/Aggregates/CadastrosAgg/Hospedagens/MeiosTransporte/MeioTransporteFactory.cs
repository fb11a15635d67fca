/*
 * Turns an integer into a new transport mode object: 1 to 8 each pick one subclass, and any other
 * value, including 0 or negatives, yields Pe.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class MeioTransporteFactory
    {
        public virtual MeioTransporte Criar(int raca) => raca switch
        {
            1 => new Pe(),
            2 => new Onibus(),
            3 => new Automovel(),
            4 => new Aviao(),
            5 => new Moto(),
            6 => new NavioBarco(),
            7 => new Trem(),
            8 => new Bicicleta(),
            _ => new Pe()
        };
    }
}
