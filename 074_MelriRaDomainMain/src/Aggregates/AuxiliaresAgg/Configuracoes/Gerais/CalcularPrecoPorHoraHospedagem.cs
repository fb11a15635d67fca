/*
 * Holds a yes/no setting on the Boleano base, labelled to calculate the lodging price by the hour.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class CalcularPrecoPorHoraHospedagem : Tipos.Boleano
    {
        public CalcularPrecoPorHoraHospedagem(bool valor) : base(valor, "Calcular preço por hora") { }

        public CalcularPrecoPorHoraHospedagem() { }
    }
}
