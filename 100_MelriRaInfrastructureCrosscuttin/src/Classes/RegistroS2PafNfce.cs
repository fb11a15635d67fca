/*
 * Holds the S2 record for the NFC-e variant, with the same fields as RegistroS2 except
 * NumeroDeFabricacaoDoEcfQueEmitiuAConferencia, and renders it as a fixed-position line that
 * starts with "S2". Construction is fluent. Criar returns an empty instance. Each Com method sets
 * one value on the instance it is called on and then returns, through Build, a new instance
 * holding all five current values. The constructors are private, so Criar is the only way in from
 * outside.
 */
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroS2PafNfce : Registro, IRegistroS2
    {
        private RegistroS2PafNfce() { }

        private RegistroS2PafNfce(string cnpj, System.DateTime datahoradeabertura, long numeromesacontacliente, decimal valortotal, int? cooconferenciademesa)
        {
            CNPJ = cnpj;
            DataHoraDeAbertura = datahoradeabertura;
            NumeroMesaContaCliente = numeromesacontacliente;
            ValorTotal = valortotal;
            COOConferenciaDeMesa = cooconferenciademesa;
        }

        public override string REG => "S2";

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public string CNPJ { get; set; }

        public System.DateTime DataHoraDeAbertura { get; set; }

        public long NumeroMesaContaCliente { get; set; }

        public decimal ValorTotal { get; set; }

        public int? COOConferenciaDeMesa { get; set; }



        /// <summary>
        /// Uses the same field order and formatting as RegistroS2.Layout, but ends after the
        /// conference COO. A COO of zero is written the same way as a missing one, because the
        /// expression turns zero into null.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                HelperDate.FormatarData(DataHoraDeAbertura, FormatoData.AaaaMmDd) +
                HelperTime.FormatarHora(DataHoraDeAbertura, FormatoHora.HHmmss) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(NumeroMesaContaCliente.ToString(), 13, false), ChaveValida) +
                Formatos.FormatarNumericoPafEcf(ValorTotal, 13, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(
                    COOConferenciaDeMesa != 0 ?
                        COOConferenciaDeMesa : null, 9);
        }

        public static RegistroS2PafNfce Criar()
        {
            return new RegistroS2PafNfce();
        }

        /// <summary>
        /// Copies all five values into a new instance, so each Com call returns an object separate
        /// from the one it changed. Values set earlier survive the chain because each copy carries
        /// them: for example, Criar().ComCNPJ(a).ComValorTotal(v) ends with a third instance that
        /// holds both a and v.
        /// </summary>
        protected RegistroS2PafNfce Build()
        {
            return new RegistroS2PafNfce(CNPJ, DataHoraDeAbertura, NumeroMesaContaCliente, ValorTotal, COOConferenciaDeMesa);
        }

        public RegistroS2PafNfce ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return Build();
        }

        public RegistroS2PafNfce ComDataHoraDeAbertura(System.DateTime datahoradeabertura)
        {
            DataHoraDeAbertura = datahoradeabertura;
            return Build();
        }

        public RegistroS2PafNfce ComNumeroMesaContaCliente(long numeromesacontacliente)
        {
            NumeroMesaContaCliente = numeromesacontacliente;
            return Build();
        }

        public RegistroS2PafNfce ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        /// <summary>
        /// Takes an int?, so a null COO coming from RegistroS2 passes straight through, and Layout
        /// later treats a zero COO the same as null.
        /// </summary>
        public RegistroS2PafNfce ComCOOConferenciaDeMesa(int? cooconferenciademesa)
        {
            COOConferenciaDeMesa = cooconferenciademesa;
            return Build();
        }
    }
}
