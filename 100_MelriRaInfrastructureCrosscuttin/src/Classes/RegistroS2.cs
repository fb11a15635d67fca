/*
 * Builds and renders an S2 record that sums up an open table or customer account: the CNPJ, the
 * opening date and time, the table or account number, the total value, and optionally the
 * conference COO and NumeroDeFabricacaoDoEcfQueEmitiuAConferencia. Instances come either from the
 * public constructor or from a fluent path: Criar, then the Com... setters, then Build. Build
 * takes the CNPJ and the account number from a set of RegistroS3 items and computes the total from
 * them. ObterRegistroPafNfce copies the record into a RegistroS2PafNfce, which writes the same
 * fields except the last one.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroS2 : Registro, IRegistroS2PafEcf, IRegistroS2
    {
        /// <summary>
        /// The constructor is private, so the fluent path has to start from Criar.
        /// </summary>
        private RegistroS2() { }
        public RegistroS2
            (
                string cnpj,
                System.DateTime dataHoraDeAbertura,
                decimal valorTotal,
                int? cooConferenciaDeMesa,
                string numeroDeFabricacaoDoEcfQueEmitiuAConferencia,
                long numeroMesaContaCliente
            )
        {
            CNPJ = cnpj;
            DataHoraDeAbertura = dataHoraDeAbertura;
            ValorTotal = valorTotal;
            COOConferenciaDeMesa = cooConferenciaDeMesa;
            NumeroDeFabricacaoDoEcfQueEmitiuAConferencia = numeroDeFabricacaoDoEcfQueEmitiuAConferencia;
            NumeroMesaContaCliente = numeroMesaContaCliente;
        }
        public override string REG => "S2";
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public string CNPJ { get; set; }
        public System.DateTime DataHoraDeAbertura { get; set; }
        public decimal ValorTotal { get; set; }
        public int? COOConferenciaDeMesa { get; set; }
        public string NumeroDeFabricacaoDoEcfQueEmitiuAConferencia { get; set; }
        public long NumeroMesaContaCliente { get;  set; }

        /// <summary>
        /// The table or account number is converted with ToString and passed through
        /// Formatos.Evidenciar with ChaveValida. A conference COO of zero becomes null, so a zero
        /// COO and a missing one are written the same way in the 9-position field.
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
                        COOConferenciaDeMesa : null, 9) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacaoDoEcfQueEmitiuAConferencia, 20, false);
        }

        public static RegistroS2 Criar()
        {
            return new RegistroS2();
        }
        public RegistroS2 ComCooConferenciaDeMesa(int cooConferenciaDeMesa)
        {
            COOConferenciaDeMesa = cooConferenciaDeMesa;
            return this;
        }
        public RegistroS2 ComNumeroDeFabricacaoDoEcfQueEmitiuAConferencia(string numeroDeFabricacaoDoEcfQueEmitiuAConferencia)
        {
            NumeroDeFabricacaoDoEcfQueEmitiuAConferencia = numeroDeFabricacaoDoEcfQueEmitiuAConferencia;
            return this;
        }

        /// <summary>
        /// Holds the items that only Build reads; no other member uses them.
        /// </summary>
        private IEnumerable<RegistroS3> _itens;
        public RegistroS2 ComItens(IEnumerable<RegistroS3> itens)
        {
            _itens = itens;
            return this;
        }
        public RegistroS2 ComDataHoraAbertura(System.DateTime dataHoraAbertura)
        {
            DataHoraDeAbertura = dataHoraAbertura;
            return this;
        }
        /// <summary>
        /// ComItens must be called first with at least one item. A null sequence makes
        /// FirstOrDefault throw ArgumentNullException. An empty sequence leaves item null, so
        /// reading item.CNPJ throws. The CNPJ and the account number come from the first item only.
        /// The total sums ValorUnitario times Quantidade over the items that are not cancelled: for
        /// example, 2 × 10.50 plus 1 × 4.00, with a cancelled item ignored, gives 25.00 before
        /// TruncarDuasCasasDecimais is applied. Build returns a new record and leaves the builder
        /// unchanged.
        /// </summary>
        public RegistroS2 Build()
        {
            var item = _itens.FirstOrDefault();
            return
                new RegistroS2
                (
                    item.CNPJ,
                    DataHoraDeAbertura,
                    _itens
                        .Where(x => !x.Cancelado)
                        .Sum(x => x.ValorUnitario * x.Quantidade)
                        .TruncarDuasCasasDecimais(),
                    COOConferenciaDeMesa,
                    NumeroDeFabricacaoDoEcfQueEmitiuAConferencia,
                    item.NumeroMesaContaCliente
                );
        }

        /// <summary>
        /// Carries CNPJ, the opening date and time, the account number, the total and the
        /// conference COO over to the NFC-e variant; NumeroDeFabricacaoDoEcfQueEmitiuAConferencia
        /// is left out. Each Com call returns a new copy, so the result of the chain is the last
        /// copy created.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return 
                RegistroS2PafNfce
                    .Criar()
                    .ComCNPJ(CNPJ)
                    .ComDataHoraDeAbertura(DataHoraDeAbertura)
                    .ComNumeroMesaContaCliente(NumeroMesaContaCliente)
                    .ComValorTotal(ValorTotal)
                    .ComCOOConferenciaDeMesa(COOConferenciaDeMesa);
        }
    }
}
