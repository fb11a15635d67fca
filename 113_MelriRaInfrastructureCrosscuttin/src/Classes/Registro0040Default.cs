/*
 * Models one property entry of the cash-book file and the 0045 records tied to it. Layout joins
 * the fields in a fixed order through the Formatos helpers, so that order and the widths passed
 * define the line. Contador adds the children's counts to the base count, so a 0045 record counts
 * only once it is in the Registro0045 list.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0040Default : Registro, IRegistro0040
    {
        public Registro0040Default()
        {
            // Starts with an empty list so AdicionarRegistro0045 can add at once without a null
            // check.
            Registro0045 = new List<IRegistro0045>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "0040"; }
        }

        public virtual string COD_IMOVEL { get; set; }

        public virtual string PAIS { get; set; }

        /// <summary>
        /// Fixed at BRL; the interface exposes only a getter, so callers cannot change the
        /// currency.
        /// </summary>
        public virtual string MOEDA
        {
            get { return "BRL"; }
        }

        public virtual string CAD_ITR { get; set; }

        public virtual string CAEPF { get; set; }

        public virtual string INSCR_ESTADUAL { get; set; }

        public virtual string NOME_IMOVEL { get; set; }

        public virtual string ENDERECO { get; set; }

        public virtual string NUM { get; set; }

        public virtual string COMPL { get; set; }

        public virtual string BAIRRO { get; set; }

        public virtual string UF { get; set; }

        public virtual int COD_MUN { get; set; }

        public virtual string CEP { get; set; }

        public virtual TipoExploracao TIPO_EXPLORACAO { get; set; }

        public virtual decimal PARTICIPACAO { get; set; }

        public List<IRegistro0045> Registro0045 { get; set; }

        /// <summary>
        /// Only builds a new Registro0045Default; it is not stored or counted until passed to
        /// AdicionarRegistro0045.
        /// </summary>
        public IRegistro0045 CriarRegistro0045()
        {
            return new Registro0045Default();
        }

        public void AdicionarRegistro0045(IRegistro0045 registro0045)
        {
            Registro0045.Add(registro0045);
        }

        public override string Layout()
        {
            var linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(REG, 4, true);
            // Code strings go through PreencherComCaractereEsquerda with '0' at the same width
            // before the numeric formatter; COD_IMOVEL uses width 3, as in RegistroQ100Default.
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(COD_IMOVEL.PreencherComCaractereEsquerda(3, '0'), 3, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(PAIS, 2, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(MOEDA, 3, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(CAD_ITR.PreencherComCaractereEsquerda(8, '0'), 8, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(CAEPF.PreencherComCaractereEsquerda(14, '0'), 14, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(INSCR_ESTADUAL.PreencherComCaractereEsquerda(14, '0'), 14, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(NOME_IMOVEL, 50, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(ENDERECO, 150, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(NUM, 6, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(COMPL, 50, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(BAIRRO, 50, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(UF, 2, true);
            // COD_MUN is an int, so it uses the overload without the trailing flag and skips the
            // string padding step.
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(COD_MUN, 7);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(CEP, 8, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural((int)TIPO_EXPLORACAO, 1);
            // The last field is built with HelperString and HelperDecimal instead of Formatos, so
            // the delimiter before it is appended here explicitly.
            linha += Formatos.Delimitador;
            // Formats PARTICIPACAO with 2 decimals, strips commas, then pads left with '0' to 5
            // characters; if the formatted text is 50,50 the field becomes 5050 and then 05050.
            linha += HelperString.PreencherComCaractereEsquerda(HelperDecimal.FormatarCampoValor(PARTICIPACAO, 2, 0, false).Replace(",", ""), 5, '0');

            return linha.Trim();
        }

        public override int Contador
        {
            get
            {
                var contador = base.Contador;
                // Adds every child's Contador, and a null list adds 0; if the base count is 1 and
                // there are two children counting 1 each, the result is 3.
                contador += Registro0045?.Sum(r => r.Contador) ?? 0;
                return contador;
            }
        }
    }
}
