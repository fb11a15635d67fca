/*
 * Models the closing identification record and renders it as one line in a single concatenation.
 * The line holds the name, the document number, the indicator, the e-mail, the phone and a last
 * field, each formatted by Formatos.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro9999Default : Registro, IRegistro9999
    {
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "9999"; }
        }

        public virtual string IDENT_NOM { get; set; }

        public virtual string IDENT_CPF_CNPJ { get; set; }

        public virtual string IND_CRC { get; set; }

        public virtual string EMAIL { get; set; }

        public virtual string FONE { get; set; }

        public override string Layout()
        {
            return (string.Empty
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(REG, 4, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(IDENT_NOM, 255, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(IDENT_CPF_CNPJ, 0, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(IND_CRC, 255, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(EMAIL, 115, false)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(FONE.LimparTodosOsEspacos(), 15, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural("{0}", 255, true)
                ).Trim();
        }
    }
}
