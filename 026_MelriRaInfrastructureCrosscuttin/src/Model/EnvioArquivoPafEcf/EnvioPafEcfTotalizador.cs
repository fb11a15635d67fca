using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf
{
    /// <summary>
    /// A partial totalizer of a Z reduction as sent to the tax authority: its value, and either its
    /// name or the printer's rate (index, percentage and kind of taxation).
    /// </summary>
    public class EnvioPafEcfTotalizador
    {
        public decimal Valor { get; private set; }

        public string Nome { get; private set; }

        public int Indice { get; private set; }

        public decimal Percentual { get; private set; }

        public Tributacao Tipo { get; private set; }

        public static EnvioPafEcfTotalizador Criar() => new EnvioPafEcfTotalizador();

        public EnvioPafEcfTotalizador ComValor(decimal valor) { Valor = valor; return this; }

        public EnvioPafEcfTotalizador ComNome(string nome) { Nome = nome; return this; }

        public EnvioPafEcfTotalizador ComIndice(int indice) { Indice = indice; return this; }

        public EnvioPafEcfTotalizador ComPercentual(decimal percentual) { Percentual = percentual; return this; }

        public EnvioPafEcfTotalizador ComTipo(Tributacao tipo) { Tipo = tipo; return this; }
    }
}
