/*
 * Models the optional 0045 record, which describes a counterparty of a property: its code,
 * counterparty type, identifier, name and percentage.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0045Default : Registro, IRegistro0045
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => "0045";
        public virtual string COD_IMOVEL { get; set; }
        public virtual TipoContraparte TIPO_CONTRAPARTE { get; set; }
        public virtual string ID_CONTRAPARTE { get; set; }
        public virtual string NOME_CONTRAPARTE { get; set; }
        public virtual decimal PERC_CONTRAPARTE { get; set; }

        /// <summary>
        /// The last field is built without a Formatar helper, so the delimiter is added explicitly
        /// before it. Its value comes from FormatarCampoValor with two decimals, has its commas
        /// removed and is then passed to PreencherComCaractereEsquerda with width 5 and '0'.
        /// COD_IMOVEL is cut to 3 characters and the enum to one digit. ID_CONTRAPARTE loses dots,
        /// slashes and hyphens before its 255 limit is applied.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                    + REG.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(4)
                    + COD_IMOVEL.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(3)
                    + ((int)TIPO_CONTRAPARTE).FormatarNumericoLivroCaixaDigitalProdutorRural(1)
                    + ID_CONTRAPARTE.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(255)
                    + NOME_CONTRAPARTE.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(50)
                    + Functions.Formatos.Delimitador
                    + PERC_CONTRAPARTE.FormatarCampoValor(2, 0, false).Replace(",", "").PreencherComCaractereEsquerda(5, '0')
                    ).Trim();
        }
    }
}
