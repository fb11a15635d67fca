/*
 * Integer setting whose parameterless constructor sets a default of 3. There is no constructor
 * that takes a value, and validity is not overridden here.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class CasasDecimaisEnviarConcentrador : Inteiro
    {
        public CasasDecimaisEnviarConcentrador() : base()
        {
            this.Valor = 3;
        }
    }
}
