/*
 * Models the mandatory 0010 record, which carries only the FORMA_APUR enum.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0010Default : Registro, IRegistro0010
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "0010";
        public virtual FormaApuracao FORMA_APUR { get; set; }

        /// <summary>
        /// The enum is cast to its integer and cut to one character, so a value of 1 yields
        /// |0010|1. A two-digit value such as 12 would be written as 1, since Formatar keeps only
        /// the first character.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                    + REG.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(4)
                    + ((int)FORMA_APUR).FormatarNumericoLivroCaixaDigitalProdutorRural(1)
                    ).Trim();
        }
    }
}
