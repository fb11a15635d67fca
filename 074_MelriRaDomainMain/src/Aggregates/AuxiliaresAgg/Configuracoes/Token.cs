/*
 * Wraps the e-commerce token as a Texto setting labelled "Token". It is valid when its text is
 * neither null nor empty, so a single space " " still passes.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class Token : Texto
    {
        public Token(string valor) : base(valor, "Token")
        {
        }

        public virtual bool Valido
        {
            get { return !string.IsNullOrEmpty(Valor); }
        }

        public Token()
        {

        }
    }
}
