/*
 * Describes a P2 product line: the constructor sets every field and the validity flag, and Layout
 * turns them into one fixed-width line. Aliquota depends on SituacaoTributaria, so the rate
 * written to the line changes when the situation changes, not only when the rate is set.
 * ObterRegistroPafNfce returns the record itself rather than a converted copy.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroP2 : Registro, IRegistroP2
    {
        /// <summary>
        /// Raw rate, read only through Aliquota, which may report it as 0.
        /// </summary>
        private decimal _aliquota;
        private Tributacao _situacaoTributaria;

        /// <summary>
        /// Writes the tax situation and rate straight to their backing fields and passes
        /// chaveValida to SetarChaveValida; Layout later reads that flag when marking the Unidade
        /// column.
        /// </summary>
        public RegistroP2(string cnpj, string codigo, string codigoEspecificadorSubstituicaoTributaria, string ncmNbs, string descricao, string unidade, string iat, string ippt, decimal valorUnitario, Tributacao situacaoTributaria, decimal aliquota, bool chaveValida)
        {
            CNPJ = cnpj;
            Codigo = codigo;
            CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
            NcmNbs = ncmNbs;
            Descricao = descricao;
            Unidade = unidade;
            Iat = iat;
            Ippt = ippt;
            ValorUnitario = valorUnitario;
            _situacaoTributaria = situacaoTributaria;
            _aliquota = aliquota;
            SetarChaveValida(chaveValida);
        }

        public override string REG
        {
            get { return "P2"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Obrigatorio;
            }
        }

        public string CNPJ { get; set; }

        public string Codigo { get; set; }

        public string CodigoEspecificadorSubstituicaoTributaria { get; set; }

        public string NcmNbs { get; set; }

        public string Descricao { get; set; }

        public string Unidade { get; set; }

        public string Iat { get; set; }

        public string Ippt { get; set; }

        /// <summary>
        /// Changing this after construction also changes what Aliquota returns, since the Aliquota
        /// getter tests this field.
        /// </summary>
        public Tributacao SituacaoTributaria
        {
            get { return _situacaoTributaria; }
            set { _situacaoTributaria = value; }
        }

        /// <summary>
        /// The stored rate is reported only for taxed and tax substitution items, and every
        /// other tax situation reads as 0. For example, a setter value of 18 with any other
        /// situation is written as 0 in the layout.
        /// </summary>
        public decimal Aliquota
        {
            get
            {
                if (_situacaoTributaria == Tributacao.SubstituicaoTributaria ||
                    _situacaoTributaria == Tributacao.Aliquota)
                    return _aliquota;
                return 0;
            }
            set { _aliquota = value; }
        }

        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// Columns in order, with widths: code 2, CNPJ 14, Codigo 14, the substitution code passed
        /// through RemoverFormatacao at 7, NcmNbs 8, Descricao 50, Unidade 6 marked through
        /// Evidenciar by ChaveValida, Iat 1, Ippt 1, the SiglaPafAttribute text of the tax
        /// situation at 1, Aliquota at width 4 with 2 decimals, and ValorUnitario at 12 with 2.
        /// </summary>
        public override string Layout()
        {
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                   Types.Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(Codigo, 14, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(CodigoEspecificadorSubstituicaoTributaria.RemoverFormatacao(false), 7, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(NcmNbs, 8, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(Descricao, 50, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(Unidade, 6, false).Evidenciar(ChaveValida) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(Iat, 1, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(Ippt, 1, false) +
                   Types.Formatos.FormatarAlfanumericoPafEcf(SituacaoTributaria.RetornarDescricaoPeloValor<SiglaPafAttribute>(), 1, false) +
                   Types.Formatos.FormatarNumericoPafEcf(Aliquota, 4, 2, true) +
                   Types.Formatos.FormatarNumericoPafEcf(ValorUnitario, 12, 2, false);
        }

        /// <summary>
        /// Returns this same object, not a copy, so changes made through the result also change
        /// this record, and the result is never null.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return this;
        }
    }
}
