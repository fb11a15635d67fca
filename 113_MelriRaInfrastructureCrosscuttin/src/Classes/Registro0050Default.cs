/*
 * Models one bank account entry and renders it as a single line. Its Layout writes the record
 * code, then the account code, the account country, the bank code, the bank name, the branch and
 * the account number, in that order.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0050Default : Registro, IRegistro0050
    {
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "0050"; }
        }

        public virtual string COD_CONTA { get; set; }

        public virtual string PAIS_CTA { get; set; }

        public virtual string BANCO { get; set; }

        public virtual string NOME_BANCO { get; set; }

        public virtual string AGENCIA { get; set; }

        public virtual string NUM_CONTA { get; set; }

        public override string Layout()
        {
            var linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(REG, 4, true);
            // COD_CONTA, BANCO, AGENCIA and NUM_CONTA are padded with '0' to 3, 3, 4 and 16
            // characters and then sent to the numeric formatter at the same widths. PAIS_CTA and
            // NOME_BANCO go to the alphanumeric formatter at widths 3 and 30.
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(COD_CONTA.PreencherComCaractereEsquerda(3, '0'), 3, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(PAIS_CTA, 3, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(BANCO.PreencherComCaractereEsquerda(3, '0'), 3, true);
            linha += Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(NOME_BANCO, 30, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(AGENCIA.PreencherComCaractereEsquerda(4, '0'), 4, true);
            linha += Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(NUM_CONTA.PreencherComCaractereEsquerda(16, '0'), 16, true);

            // Trim removes any leading or trailing whitespace from the joined line.
            return linha.Trim();
        }
    }
}
