/*
 * Models an optional period summary: MES as a 6-position numeric string, then in and out amounts,
 * balance and balance nature, formatted like the matching RegistroQ100Default fields.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class RegistroQ200Default : Registro, IRegistroQ200
    {
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "Q200"; }
        }

        /// <summary>
        /// Unlike the other record classes, these properties are not virtual, so derived classes
        /// cannot override them.
        /// </summary>
        public string MES { get; set; }

        public decimal VL_ENTRADA { get; set; }

        public decimal VL_SAIDA { get; set; }

        public decimal SLD_FIN { get; set; }

        public string NAT_SLD_FIN { get; set; }

        public override string Layout()
        {
            return (string.Empty
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(REG, 4, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(MES, 6, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(VL_ENTRADA, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(VL_SAIDA, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(SLD_FIN, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(NAT_SLD_FIN, 1, true)
                ).Trim();
        }
    }
}
