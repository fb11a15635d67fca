/*
 * Holds a full D2 record: the CNPJ, five ECF fields, COO, and the DAV number, date, type and
 * total. It also holds the linked fiscal document and the acquirer. Layout writes all fifteen
 * values after the code as one fixed-layout line. ObterRegistroPafNfce copies the seven values
 * that are not ECF-related into a RegistroD2PafNfce, which writes a shorter D2 line. Reading
 * DataDoDav can append to the inherited Erros list, so both Layout and ObterRegistroPafNfce may
 * record an error as a side effect.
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
    public class RegistroD2 : Registro, IRegistroD2, IRegistroD2PafEcf
    {
        public RegistroD2(
            string cnpj,
            DateTime dataDoDav,
            string cpfcnpjDoAdquirente,
            string numeroDeFabricacao,
            string mfAdicional,
            string tipoDeEcf,
            string marcaDoEcf,
            string modeloDoEcf,
            int coo,
            long numeroDoDav,
            TipoMovimentacao tipo,
            decimal valorTotalDoDav,
            int cooDocumentoFiscalVinculado,
            int numeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado,
            string nomeDoAdquirente)
        {
            CNPJ = cnpj;
            // The date goes straight to the backing field, so construction performs no check. The
            // check runs only when DataDoDav is read.
            _dataDoDav = dataDoDav;
            CPFCNPJDoAdquirente = cpfcnpjDoAdquirente;
            NumeroDeFabricacao = numeroDeFabricacao;
            MfAdicional = mfAdicional;
            TipoDeEcf = tipoDeEcf;
            MarcaDoEcf = marcaDoEcf;
            ModeloDoEcf = modeloDoEcf;
            COO = coo;
            NumeroDoDav = numeroDoDav;
            Tipo = tipo;
            ValorTotalDoDav = valorTotalDoDav;
            COODocumentoFiscalVinculado = cooDocumentoFiscalVinculado;
            NumeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado = numeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado;
            NomeDoAdquirente = nomeDoAdquirente;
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

        public string NumeroDeFabricacao { get; set; }

        public string MfAdicional { get; set; }

        public string TipoDeEcf { get; set; }

        public string MarcaDoEcf { get; set; }
        
        public string ModeloDoEcf { get; set; }
        public Int32 COO { get; set; }
        public Int64 NumeroDoDav { get; set; }

        private DateTime _dataDoDav;
        public DateTime DataDoDav
        {
            get
            {
                // The date is formatted with FormatoData.AaaaMmDd and compared with the literal
                // "01/01/0001". An error is added only when the text matches exactly.
                if ( HelperDate.FormatarData(_dataDoDav, Enum.FormatoData.AaaaMmDd) == "01/01/0001")
                {
                    // Each matching read adds one more entry, so two reads add two. The date is
                    // still returned, not rejected.
                    Erros.Add("Campo Data não foi informado.");
                }
                return _dataDoDav;
            }
            set
            {
                _dataDoDav = value;
            }
        }
        public TipoMovimentacao Tipo { get; set; }
        public Decimal ValorTotalDoDav { get; set; }
        public Int32 COODocumentoFiscalVinculado { get; set; }
        public Int32 NumeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado { get; set; }
        public String NomeDoAdquirente { get; set; }
        public String CPFCNPJDoAdquirente { get; set; }

        public override string Layout()
        {
            // Widths are 14 for the CNPJ, 20 for the fabrication number, 1 for MfAdicional, 7 for
            // the ECF type, 20 for the brand and 20 for the model. The model goes through
            // Evidenciar with ChaveValida. Then come 9 for COO and 13 for the DAV number, followed
            // by the DAV date as DdMmAaaa. Tipo is written as its DescricaoPafEcfAttribute text at
            // width 30, and the total at width 8 with 2 decimals. The rest are 9 for the linked
            // COO, 3 for the sequence number, 40 for the name and 14 for the CPF or CNPJ.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacao, 20, false) +
                Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false) +
                Formatos.FormatarAlfanumericoPafEcf(TipoDeEcf, 7, false) +
                Formatos.FormatarAlfanumericoPafEcf(MarcaDoEcf, 20, false) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida) +
                Formatos.FormatarNumericoPafEcf(COO, 9) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDoDav, 13) +
                HelperDate.FormatarData(DataDoDav, FormatoData.DdMmAaaa) +
                Formatos.FormatarAlfanumericoPafEcf(HelperEnum.RetornarDescricaoPeloValor<DescricaoPafEcfAttribute>(Tipo), 30, false) +
                Formatos.FormatarNumericoPafEcf(ValorTotalDoDav, 8, 2, false) +
                Formatos.FormatarNumericoPafEcf(COODocumentoFiscalVinculado, 9) +
                Formatos.FormatarNumericoPafEcf(NumeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado, 3) +
                Formatos.FormatarAlfanumericoPafEcf(NomeDoAdquirente, 40, false) +
                Formatos.FormatarNumericoPafEcf(CPFCNPJDoAdquirente, 14);
        }

        public IRegistro ObterRegistroPafNfce()
        {
            // Each chained Com call returns a new instance, and the final one carries all seven
            // values. Reading DataDoDav here runs the Erros check again.
            return RegistroD2PafNfce.Criar()
                .ComCNPJ(CNPJ)
                .ComNumeroDoDav(NumeroDoDav)
                .ComDataDoDav(DataDoDav)
                .ComTipo(Tipo)
                .ComValorTotalDoDav(ValorTotalDoDav)
                .ComNomeDoAdquirente(NomeDoAdquirente)
                .ComCPFCNPJDoAdquirente(CPFCNPJDoAdquirente);
        }
    }
}
