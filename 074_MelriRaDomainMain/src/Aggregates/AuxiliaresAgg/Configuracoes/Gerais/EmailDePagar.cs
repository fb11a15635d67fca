/*
 * Holds one text setting on the Texto base, built either from a given value or without arguments.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class EmailDePagar : Texto
    {
        public EmailDePagar(string valor)
            : base(valor, "E-mail")
        {
        }

        public EmailDePagar()
            : base()
        {
        }
    }
}
