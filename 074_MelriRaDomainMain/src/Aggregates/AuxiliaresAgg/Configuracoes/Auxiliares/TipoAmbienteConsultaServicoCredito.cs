/*
 * Declares the credit-query environment type as a ComboBox setting; with only a parameterless
 * constructor, no value or description is set by this class.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class TipoAmbienteConsultaServicoCredito : ComboBox
    {
        public TipoAmbienteConsultaServicoCredito()
        {
        }
    }
}
