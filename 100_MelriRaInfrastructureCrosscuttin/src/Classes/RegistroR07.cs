/*
 * Represents one payment line of a fiscal document as an R07 record. The constructor takes the
 * printer identity, the document counters, the payment method and the amount paid, and Layout
 * writes them as one fixed-position text line. A record built through the parameterized
 * constructor starts with no reversal and a reversed amount of zero. The parameterless constructor
 * leaves every property at its default, so those records must be filled through the setters before
 * Layout is called.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroR07 : Registro, IRegistroR07
    {
        /// <summary>
        /// Leaves every property at its default value, including IndicadorDeEstorno, whose
        /// description Layout prints.
        /// </summary>
        public RegistroR07() { }
        public RegistroR07
            (
                string numeroDeFabricacao,
                string mfAdicional,
                string modeloDoEcf,
                int numeroDoUsuario,
                int coo,
                long ccf,
                int gnf,
                string meioDePagamento,
                decimal valorPago
            )
        {
            NumeroDeFabricacao = numeroDeFabricacao;
            MfAdicional = mfAdicional;
            ModeloDoEcf = modeloDoEcf;
            NumeroDoUsuario = numeroDoUsuario;
            COO = coo;
            CCF = ccf;
            GNF = gnf;
            MeioDePagamento = meioDePagamento;
            ValorPago = valorPago;
            // A new payment is recorded as not reversed, with a reversed value of zero. Both
            // values can be changed afterwards through their setters.
            IndicadorDeEstorno = IndicadorDeEstorno.NaoOcorreuEstorno;
            ValorEstornado = 0;

        }


        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => "R07";
        public string NumeroDeFabricacao { get; set; }
        public string MfAdicional { get; set; }
        public string ModeloDoEcf { get; set; }
        public int NumeroDoUsuario { get; set; }
        public int COO { get; set; }
        public long CCF { get; set; }
        public int GNF { get; set; }
        public string MeioDePagamento { get; set; }
        public decimal ValorPago { get; set; }
        public IndicadorDeEstorno IndicadorDeEstorno { get; set; }
        public decimal ValorEstornado { get; set; }

        /// <summary>
        /// Concatenates the fields in a fixed order. The paid value and the reversed value each
        /// take 13 positions with 2 decimals. The reversal indicator is written as the
        /// one-character DescricaoAttribute text of the enum. ModeloDoEcf is passed through
        /// Formatos.Evidenciar with ChaveValida.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacao, 20, false) +
                Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida)+
                Formatos.FormatarNumericoPafEcf(NumeroDoUsuario, 2) +
                Formatos.FormatarNumericoPafEcf(COO, 9) +
                Formatos.FormatarNumericoPafEcf(CCF, 9) +
                Formatos.FormatarNumericoPafEcf(GNF, 6) +
                Formatos.FormatarAlfanumericoPafEcf(MeioDePagamento, 15, false) +
                Formatos.FormatarNumericoPafEcf(ValorPago, 13, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(IndicadorDeEstorno.RetornarDescricaoPeloValor<DescricaoAttribute>(), 1, false) +
                Formatos.FormatarNumericoPafEcf(ValorEstornado, 13, 2, false);
        }

        /// <summary>
        /// Returns null because this record has no NFC-e counterpart.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
