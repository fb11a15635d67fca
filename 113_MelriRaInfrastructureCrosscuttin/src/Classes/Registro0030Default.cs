/*
 * Models the mandatory 0030 address and contact record. It renders its fields as one
 * pipe-delimited line in fixed order, with a maximum length for each field.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0030Default : Registro, IRegistro0030
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "0030";
        public virtual string ENDERECO { get; set; }
        public virtual string NUM { get; set; }
        public virtual string COMPL { get; set; }
        public virtual string BAIRRO { get; set; }
        public virtual string UF { get; set; }
        public virtual int COD_MUN { get; set; }
        public virtual string CEP { get; set; }
        public virtual string NUM_TEL { get; set; }
        public virtual string EMAIL { get; set; }
        /// <summary>
        /// Text fields longer than their limit are cut; ENDERECO, for example, is cut to 150
        /// characters. CEP loses dots and hyphens, so 12345-678 becomes 12345678. NUM_TEL first
        /// goes through LimparTodosOsEspacos, and then the formatting removal drops its parentheses
        /// and hyphens. EMAIL is passed with removerFormatacao false, so its dots and hyphens are
        /// kept, and it is cut to 115 characters. COD_MUN is written from its integer form, limited
        /// to 7 characters.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                    + REG.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(4)
                    + ENDERECO.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(150)
                    + NUM.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(6)
                    + COMPL.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(50)
                    + BAIRRO.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(50)
                    + UF.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(2)
                    + COD_MUN.FormatarNumericoLivroCaixaDigitalProdutorRural(7)
                    + CEP.FormatarNumericoLivroCaixaDigitalProdutorRural(8)
                    + NUM_TEL.LimparTodosOsEspacos().FormatarNumericoLivroCaixaDigitalProdutorRural(15)
                    + EMAIL.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(115, false)
                    ).Trim();
        }
    }
}
