/*
 * Defines a text setting that holds the default authorization term (TAF); the string constructor
 * passes the value and its label to Texto.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TermoAutorizacaoFretamentoPadraoCte : Texto
    {
        public TermoAutorizacaoFretamentoPadraoCte(string valor)
            : base(valor, "Termo de autorização padrão (TAF)")
        {
        }

        /// <summary>
        /// Without arguments the current value is a fixed preset string, while the factory default
        /// is empty.
        /// </summary>
        public TermoAutorizacaoFretamentoPadraoCte()
        {
            Valor = "1;BEM1";
            ValorPadraoDeFabrica = "";
        }
    }
}
