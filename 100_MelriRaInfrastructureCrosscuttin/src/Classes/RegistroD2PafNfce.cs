/*
 * Holds the reduced D2 record used for PAF-NFC-e. It keeps seven of RegistroD2's values and no ECF
 * data, and writes them at the same widths RegistroD2 uses for those columns. Instances come only
 * from Criar, because both constructors are private. Each Com method sets one property on the
 * instance it is called on, then returns a fresh copy made by Build. So
 * Criar().ComCNPJ(c).ComNumeroDoDav(n) ends on an object holding both c and n, while the empty
 * starting instance keeps only c.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;



namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroD2PafNfce : Registro, IRegistroD2, IRegistro
    {

        private RegistroD2PafNfce()
        {

        }

        /// <summary>
        /// Called only from Build. It copies all seven values, so the new instance matches its
        /// source.
        /// </summary>
        private RegistroD2PafNfce(
            string cnpj,
            Int64 numerododav,
            DateTime datadodav,
            TipoMovimentacao tipo,
            Decimal valortotaldodav,
            String nomedoadquirente,
            String cpfcnpjdoadquirente)
        {
            CNPJ = cnpj;
            NumeroDoDav = numerododav;
            DataDoDav = datadodav;
            Tipo = tipo;
            ValorTotalDoDav = valortotaldodav;
            NomeDoAdquirente = nomedoadquirente;
            CPFCNPJDoAdquirente = cpfcnpjdoadquirente;
        }

        public override string REG
        {
            get
            {
                return "D2";
            }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        public string CNPJ { get; set; }
        public Int64 NumeroDoDav { get; set; }
        /// <summary>
        /// Unlike RegistroD2.DataDoDav, this is a plain property and adds nothing to Erros when
        /// read.
        /// </summary>
        public DateTime DataDoDav { get; set; }
        public TipoMovimentacao Tipo { get; set; }
        public Decimal ValorTotalDoDav { get; set; }
        public String NomeDoAdquirente { get; set; }
        public String CPFCNPJDoAdquirente { get; set; }

        public override string Layout()
        {
            // Uses the same code D2 as RegistroD2 but writes only eight columns. These are the
            // code, CNPJ at 14, DAV number at 13, the date as DdMmAaaa, the Tipo description at
            // 30, the total at 8 with 2 decimals, the name at 40 and the CPF or CNPJ at 14.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDoDav, 13) +
                HelperDate.FormatarData(DataDoDav, FormatoData.DdMmAaaa) +
                Formatos.FormatarAlfanumericoPafEcf(HelperEnum.RetornarDescricaoPeloValor<DescricaoPafEcfAttribute>(Tipo), 30, false) +
                Formatos.FormatarNumericoPafEcf(ValorTotalDoDav, 8, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(NomeDoAdquirente, 40, false) +
                Formatos.FormatarNumericoPafEcf(CPFCNPJDoAdquirente, 14);
        }

        /// <summary>
        /// This is the only public way to get an instance. Strings start as null, numbers as zero,
        /// the date as DateTime.MinValue, and Tipo as the default TipoMovimentacao.
        /// </summary>
        public static RegistroD2PafNfce Criar()
        {
            return new RegistroD2PafNfce();
        }

        /// <summary>
        /// Copies the current seven property values into a new instance. Because it is protected,
        /// outside code reaches it only through the Com methods.
        /// </summary>
        protected RegistroD2PafNfce Build()
        {
            return new RegistroD2PafNfce(
                CNPJ,
                NumeroDoDav,
                DataDoDav,
                Tipo,
                ValorTotalDoDav,
                NomeDoAdquirente,
                CPFCNPJDoAdquirente
                );
        }

        /// <summary>
        /// This changes the receiver before copying, so the instance it is called on keeps the new
        /// CNPJ too. Every Com method below follows the same pattern.
        /// </summary>
        public RegistroD2PafNfce ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return Build();
        }

        public RegistroD2PafNfce ComNumeroDoDav(Int64 numerododav)
        {
            NumeroDoDav = numerododav;
            return Build();
        }

        public RegistroD2PafNfce ComDataDoDav(DateTime datadodav)
        {
            DataDoDav = datadodav;
            return Build();
        }

        public RegistroD2PafNfce ComTipo(TipoMovimentacao tipo)
        {
            Tipo = tipo;
            return Build();
        }

        public RegistroD2PafNfce ComValorTotalDoDav(Decimal valortotaldodav)
        {
            ValorTotalDoDav = valortotaldodav;
            return Build();
        }

        public RegistroD2PafNfce ComNomeDoAdquirente(String nomedoadquirente)
        {
            NomeDoAdquirente = nomedoadquirente;
            return Build();
        }

        public RegistroD2PafNfce ComCPFCNPJDoAdquirente(String cpfcnpjdoadquirente)
        {
            CPFCNPJDoAdquirente = cpfcnpjdoadquirente;
            return Build();
        }
    }
}
