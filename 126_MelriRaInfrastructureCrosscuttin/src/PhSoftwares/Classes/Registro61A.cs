/*
 * Formats record type 61A: the three-character code "61A", then own code, previous item code and
 * description at widths 60, 60 and 120, then 13 blanks, for 256 positions in all.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro61A : IRegistro
    {
        public string Tipo { get => "61A"; }

        public string CodigoProprio { get; protected set; }
        public string CodigoAnteriorItem { get; protected set; }
        public string Descricao { get; protected set; }

        public string ObterLinha()
        {
            return ""
                + Tipo
                + Formatos.FormatarAlfanumerico(CodigoProprio, 60, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoAnteriorItem, 60, true, ' ')
                + Formatos.FormatarAlfanumerico(Descricao, 120, true, ' ')
                + Formatos.FormatarAlfanumerico("", 13, true, ' ');
        }
    }
}
