/*
 * Snapshot of the figures tied to one Z reduction: counters such as Coo, Crz and Grg, totals split
 * into ICMS, ISS and non-fiscal cancellations, discounts and surcharges, device identity, and the
 * lists of rates, non-fiscal totalizers, reports and payment kinds. Each property has a setter, so
 * an implementation can fill it from the device or from stored data. IEcf exposes it through
 * DadosReducaoZ and AtualizarDadosReducaoZ, and ObterEnvioPafEcfReducaoZ turns it into an
 * EnvioPafEcfReducaoZ.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
    public interface IEcfDadosReducaoZ
    {
        DateTime DataHora { get; set; }

        int Coo { get; set; }

        DateTime DataMovimento { get; set; }

        int Gnf { get; set; }

        int Cro { get; set; }

        int Crz { get; set; }

        int Ccf { get; set; }

        int Ccd { get; set; }

        int Grg { get; set; }

        decimal GrandeTotal { get; set; }

        decimal VendaBruta { get; set; }

        decimal CancelamentoIcms { get; set; }

        decimal DescontoIcms { get; set; }

        decimal AcrescimoIcms { get; set; }

        decimal CancelamentoIss { get; set; }

        decimal DescontoIss { get; set; }

        decimal AcrescimoIss { get; set; }

        decimal CancelamentoNf { get; set; }

        decimal DescontoNf { get; set; }

        decimal AcrescimoNf { get; set; }

        string NumeroFabricacao { get; set; }

        string Marca { get; set; }

        int NumeroUsuario { get; set; }

        int NumeroEcf { get; set; }

        string VersaoSB { get; set; }

        string Modelo { get; set; }

        /// <summary>
        /// Same name and type as IEcf.PermiteDescontoIss. Which of the two an implementation fills,
        /// or whether it copies one into the other, is not fixed here.
        /// </summary>
        bool PermiteDescontoIss { get; set; }

        string MfAdicional { get; set; }

        int PrimeiroCoo { get; set; }

        /// <summary>
        /// Rates use IEcfAliquota, the same element type as IEcf.Aliquotas. The four collections
        /// are IList here but List on IEcf.
        /// </summary>
        IList<IEcfAliquota> Totalizadores { get; set; }

        IList<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get; set; }

        IList<IEcfRelatorioGerencial> RelatoriosGerenciais { get; set; }

        IList<IEcfEspeciePagamento> EspeciesPagamento { get; set; }

        /// <summary>
        /// Processa as propriedades para criar o XML do banco de dados.
        /// </summary>
        void ProcessarPropriedadesParaXml();
        
        /// <summary>
        /// Processa o XML do banco de dados para retornar valores às propriedades.
        /// </summary>
        void ProcessarXmlParaPropriedades();

        /// <summary>
        /// Takes no input, so every value it needs must already be set on the instance.
        /// </summary>
        EnvioPafEcfReducaoZ ObterEnvioPafEcfReducaoZ();
    }
}
