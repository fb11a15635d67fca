/*
 * Builds the OVT record, a code plus an amount, and renders it as "OVT|<code>|<amount>". As in the
 * other records, the Com methods change the current instance and return a copy.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Ovt : IRegistro
    {
        private Ovt()
        {
        }

        private Ovt(string codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        public string Tipo => "OVT";

        public string Codigo { get; protected set; }

        public decimal Valor { get; protected set; }

        public string ObterLinha()
        {
            // The code is cut to 30 characters after cleaning, and the amount gets two decimal
            // places.
            return $""
                    + $"{Tipo}"
                    + $"{Codigo.FormatarAlfanumerico(30)}"
                    + $"{Valor.FormatarNumerico()}"
                ;
        }

        protected Ovt Build()
        {
            return new Ovt(Codigo, Valor);
        }

        public static Ovt Criar()
        {
            return new Ovt();
        }

        public Ovt ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Ovt ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }
    }
}
