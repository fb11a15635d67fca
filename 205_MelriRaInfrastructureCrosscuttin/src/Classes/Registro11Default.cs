using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    /// <summary>
    /// Dados do estabelecimento contribuinte {1} (destinatário/tomador do serviço, apenas para: NF, NFC, FT, CF, NFAT, NFST)
    /// </summary>
    public class Registro11Default : Registro, IRegistro11
    {
        /// <summary>
        /// Tipo do registro
        /// </summary>
        public override string REG { get { return "11"; } }

        /// <summary>
        /// Logradouro completo do estabelecimento do destinatário
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Número do imóvel onde está situado o estabelecimento do destinatário
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Complemento
        /// </summary>
        public string Complemento { get; set; }

        /// <summary>
        /// Bairro onde está situado o estabelecimento
        /// </summary>
        public string Bairro { get; set; }

        /// <summary>
        /// Código do endereço postal
        /// </summary>
        public string Cep { get; set; }

        /// <summary>
        /// Nome do contato na empresa
        /// </summary>
        public string NomeDoContato { get; set; }

        /// <summary>
        /// Telefone do contato na empresa, incluído o DDD
        /// </summary>
        public string Telefone { get; set; }

        /// <summary>
        /// Retorna o layout do SINTEGRA 
        /// </summary>
        /// <returns>String com o Layout</returns>
        public override string Layout()
        {
            // Fields are laid out in this order at fixed widths, so reordering or resizing any
            // call shifts every later column. Widths sum to 126: 2 + 34 + 5 + 22 + 15 + 8 + 28 +
            // 12. Numero, Cep and Telefone are strings but go through the numeric formatter, while
            // the address and contact fields use the alphanumeric one.
            return (string.Empty +
                    Formatos.FormatarNumericoSintegra(REG, 2, true) +                    
                    Formatos.FormatarAlfanumericoSintegra(Logradouro, 34, true) +
                    Formatos.FormatarNumericoSintegra(Numero, 5, true) +
                    Formatos.FormatarAlfanumericoSintegra(Complemento, 22, true) +
                    Formatos.FormatarAlfanumericoSintegra(Bairro, 15, true) +
                    Formatos.FormatarNumericoSintegra(Cep, 8, true) +
                    Formatos.FormatarAlfanumericoSintegra(NomeDoContato, 28, true) +
                    Formatos.FormatarNumericoSintegra(Telefone, 12, true));
        }
    }
}
