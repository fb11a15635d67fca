/*
 * Builds the fixed-width line of record type 59. It carries transport data for goods leaving: a
 * CNPJ/CPF, the vehicle plate and its UF, a SEFAZ authorisation code, a fiscal pass number, the
 * departure time, a fuel temperature, gross and net weights, the driver's name and CPF, and a
 * volume count. Instances follow the same pattern as the other record types. Criar returns an
 * empty one, each Com method sets a value on the current instance and returns a copy made by
 * Build, and ObterLinha formats the last instance in a fixed column order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro59 : IRegistro
    {
        /// <summary>
        /// Private, so Criar and Build are the only ways to get an instance. Unset strings stay
        /// null and unset numbers stay 0 until a Com method sets them.
        /// </summary>
        private Registro59()
        {
        }

        /// <summary>
        /// Called only from Build. The twelve parameters must stay in the same order as Build's
        /// arguments. The run of four adjacent strings and the two adjacent decimal weights would
        /// accept a swap without a compile error.
        /// </summary>
        private Registro59(string cnpjcpf, string placaidentificacaoveiculo, string codigoautorizacaosefaz, string numeropassefiscal, DateTime horasaidamercadorias, decimal temperaturaqualificacaovolumecombustiveis, decimal pesobrutovolumes, decimal pesoliquidovolumes, string nomemotorista, string cpfmotorista, string ufplaca, int quantidadevolumes)
        {
            CnpjCpf = cnpjcpf;
            PlacaIdentificacaoVeiculo = placaidentificacaoveiculo;
            CodigoAutorizacaoSefaz = codigoautorizacaosefaz;
            NumeroPasseFiscal = numeropassefiscal;
            HoraSaidaMercadorias = horasaidamercadorias;
            TemperaturaQualificacaoVolumeCombustiveis = temperaturaqualificacaovolumecombustiveis;
            PesoBrutoVolumes = pesobrutovolumes;
            PesoLiquidoVolumes = pesoliquidovolumes;
            NomeMotorista = nomemotorista;
            CpfMotorista = cpfmotorista;
            UfPlaca = ufplaca;
            QuantidadeVolumes = quantidadevolumes;
        }

        /// <summary>
        /// Two-character code placed at the start of the line.
        /// </summary>
        public string Tipo { get => "59"; }

        public string CnpjCpf { get; protected set; }

        public string PlacaIdentificacaoVeiculo { get; protected set; }

        public string CodigoAutorizacaoSefaz { get; protected set; }

        public string NumeroPasseFiscal { get; protected set; }

        public DateTime HoraSaidaMercadorias { get; protected set; }

        public decimal TemperaturaQualificacaoVolumeCombustiveis { get; protected set; }

        public decimal PesoBrutoVolumes { get; protected set; }

        public decimal PesoLiquidoVolumes { get; protected set; }

        public string NomeMotorista { get; protected set; }

        public string CpfMotorista { get; protected set; }

        public string UfPlaca { get; protected set; }

        public int QuantidadeVolumes { get; protected set; }

        public static Registro59 Criar()
        {
            return new Registro59();
        }

        /// <summary>
        /// Returns a new instance with every current value copied. The instance it is called from
        /// keeps its values and is not linked to the copy.
        /// </summary>
        protected Registro59 Build()
        {
            return new Registro59(CnpjCpf, PlacaIdentificacaoVeiculo, CodigoAutorizacaoSefaz, NumeroPasseFiscal, HoraSaidaMercadorias, TemperaturaQualificacaoVolumeCombustiveis, PesoBrutoVolumes, PesoLiquidoVolumes, NomeMotorista, CpfMotorista, UfPlaca, QuantidadeVolumes);
        }

        /// <summary>
        /// Trace: Criar().ComCnpjCpf(x) sets x on the empty instance and returns a second one
        /// holding x. Calling ComUfPlaca on that second instance sets the UF there and returns a
        /// third holding both values.
        /// </summary>
        public Registro59 ComCnpjCpf(string cnpjcpf)
        {
            CnpjCpf = cnpjcpf;
            return Build();
        }

        public Registro59 ComPlacaIdentificacaoVeiculo(string placaidentificacaoveiculo)
        {
            PlacaIdentificacaoVeiculo = placaidentificacaoveiculo;
            return Build();
        }

        public Registro59 ComCodigoAutorizacaoSefaz(string codigoautorizacaosefaz)
        {
            CodigoAutorizacaoSefaz = codigoautorizacaosefaz;
            return Build();
        }

        public Registro59 ComNumeroPasseFiscal(string numeropassefiscal)
        {
            NumeroPasseFiscal = numeropassefiscal;
            return Build();
        }

        /// <summary>
        /// ObterLinha formats this value with FormatarHorahhmmss rather than a date formatter.
        /// </summary>
        public Registro59 ComHoraSaidaMercadorias(DateTime horasaidamercadorias)
        {
            HoraSaidaMercadorias = horasaidamercadorias;
            return Build();
        }

        /// <summary>
        /// Written with FormatarNumerico(value, 1, 4). ObterLinha follows it with a four-position
        /// blank piece.
        /// </summary>
        public Registro59 ComTemperaturaQualificacaoVolumeCombustiveis(decimal temperaturaqualificacaovolumecombustiveis)
        {
            TemperaturaQualificacaoVolumeCombustiveis = temperaturaqualificacaovolumecombustiveis;
            return Build();
        }

        public Registro59 ComPesoBrutoVolumes(decimal pesobrutovolumes)
        {
            PesoBrutoVolumes = pesobrutovolumes;
            return Build();
        }

        public Registro59 ComPesoLiquidoVolumes(decimal pesoliquidovolumes)
        {
            PesoLiquidoVolumes = pesoliquidovolumes;
            return Build();
        }

        public Registro59 ComNomeMotorista(string nomemotorista)
        {
            NomeMotorista = nomemotorista;
            return Build();
        }

        public Registro59 ComCpfMotorista(string cpfmotorista)
        {
            CpfMotorista = cpfmotorista;
            return Build();
        }

        public Registro59 ComUfPlaca(string ufplaca)
        {
            UfPlaca = ufplaca;
            return Build();
        }

        /// <summary>
        /// Written with FormatarNumerico(value, 5, true, ' '), the same integer form Registro58
        /// uses for its document type.
        /// </summary>
        public Registro59 ComQuantidadeVolumes(int quantidadevolumes)
        {
            QuantidadeVolumes = quantidadevolumes;
            return Build();
        }

        public string ObterLinha()
        {
            // Positions add to 256: 2 + 14 + 8 + 30 + 30 + 6 for the time + 4 for the temperature
            // + 4 blanks + 12 + 12 + 45 + 11 + 2 + 5 + 71 blanks. This counts the time as 6
            // characters and each FormatarNumerico(value, n, w) as w.
            return ""
                + Tipo
                + Formatos.FormatarAlfanumerico(CnpjCpf, 14, true, ' ')
                + Formatos.FormatarAlfanumerico(PlacaIdentificacaoVeiculo, 8, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoAutorizacaoSefaz, 30, true, ' ')
                + Formatos.FormatarAlfanumerico(NumeroPasseFiscal, 30, true, ' ')
                + Formatos.FormatarHorahhmmss(HoraSaidaMercadorias)
                + Formatos.FormatarNumerico(TemperaturaQualificacaoVolumeCombustiveis, 1, 4)
                + Formatos.FormatarAlfanumerico("", 4, true, ' ')
                + Formatos.FormatarNumerico(PesoBrutoVolumes, 2, 12)
                + Formatos.FormatarNumerico(PesoLiquidoVolumes, 2, 12)
                + Formatos.FormatarAlfanumerico(NomeMotorista, 45, true, ' ')
                + Formatos.FormatarAlfanumerico(CpfMotorista, 11, true, ' ')
                + Formatos.FormatarAlfanumerico(UfPlaca, 2, true, ' ')
                + Formatos.FormatarNumerico(QuantidadeVolumes, 5, true, ' ')
                + Formatos.FormatarAlfanumerico("", 71, true, ' ');
        }
    }
}
