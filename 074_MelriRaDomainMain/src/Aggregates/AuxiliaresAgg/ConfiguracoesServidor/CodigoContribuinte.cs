/*
 * Typed Texto setting for the taxpayer code; the one-argument constructor adds a fixed Portuguese
 * label to the value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class CodigoContribuinte : Texto
    {
        public CodigoContribuinte(string valor) : base(valor, "Código do contribuinte")
        {
        }

        public CodigoContribuinte() 
        {
        }
    }
}
