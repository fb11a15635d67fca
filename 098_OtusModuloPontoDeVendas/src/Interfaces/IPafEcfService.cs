/*
 * Contract for fiscal printer (ECF) records: each Salvar method receives one document or reading's
 * identifying data with its own timestamps, and the remaining methods produce record files for a
 * date range and handle their transmission and remittance.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using Otus.Modulo.PontoDeVendas.Enums;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPafEcfService
    {
        void SalvarReducaoZ(IEcfDadosReducaoZ dadosReducaoZ);

        /// <summary>
        /// Besides the shared identifying fields, takes the coo, gnf and grg counters, the
        /// RelatoriosGerenciais value, and separate emission and movement timestamps.
        /// </summary>
        void SalvarRelatorioGerencial(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, int grg, string marca, DateTime dataHora,
            RelatoriosGerenciais relatorioGerencial, DateTime dataHoraMovimento);

        /// <summary>
        /// Same shape as SalvarRelatorioGerencial, but with a cdc counter instead of grg and no
        /// report type.
        /// </summary>
        void SalvarComprovanteDebitoCredito(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, int cdc, string marca, DateTime dataHora,
            DateTime dataHoraMovimento);

        void SalvarComprovanteNaoFiscal(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, string marca, DateTime dataHora,
            IEnumerable<IEcfEspeciePagamento> especiePagamentos, DateTime dataHoraMovimento);

        void SalvarLeituraX(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, string marca, DateTime dataHora, DateTime dataHoraMovimento);

        void SalvarLeituraMemoriaFiscal(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, string marca, DateTime dataHora,
            DateTime dataHoraMovimento);

        void SalvarRegistroR01(string numeroFabricacao, string letraMf, string marca, string modeloEcf, int numeroUsuario, string versaoSoftwareBasico, DateTime dataHoraSoftwareBasico,
            int numeroSequencial);

        /// <summary>
        /// ids and completo are optional, so callers may pass only the date range, leaving ids null
        /// and completo false.
        /// </summary>
        void GerarArquivoRegistrosPafEcf(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ids = null,
                                         bool completo = false);

        void VerificarTransmissaoRegistrosPafEcf();

        void GerarArquivosRemessaRegistrosPafEcf();
    }
}
