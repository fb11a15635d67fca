/*
 * Boolean setting for subtracting exempted ICMS from the movement total, passed to Boleano with a
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class DescontarValorIcmsDesonerado : Boleano
    {
        public DescontarValorIcmsDesonerado(bool valor) : base(valor, "Descontar o valor do ICMS desonerado do total da movimentação") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public DescontarValorIcmsDesonerado() 
        {
        }
    }
}
