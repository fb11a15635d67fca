/*
 * Builds the text line of register C170 from an item's quantity, value, discount and its ICMS,
 * IPI, PIS and COFINS fields. NUM_ITEM, COD_ITEM, QTD and VL_ITEM sit on private fields and check
 * their value on every read, adding a message to the inherited Erros. Layout reads every property
 * in a fixed column order, so producing the line is also what runs those checks. Each value goes
 * through a Formatos helper, and the line ends with Formatos.Delimitador before being trimmed.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC170Default : Registro, IRegistroC170
    {
        /// <summary>
        /// These backing fields exist only so the matching getters can validate before returning;
        /// the setters store values unchecked.
        /// </summary>
        private int _numItem;
        private string _codItem;
        private decimal? _qtd;
        private decimal _vlItem;

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C170";
            }
        }

        public virtual int NUM_ITEM { 
            get
            {
                // The int field defaults to 0, so an item whose number was never set is reported
                // here; the test is an equality with 0.
                if (_numItem.Equals(0))
                    Erros.Add("Campo Número do item deve ser maior que zero.");
                
                return _numItem;
            }
            set
            {
                _numItem = value;
            }
        }

        public virtual string COD_ITEM { 
            get
            {
                // Null, empty and whitespace-only codes are all reported.
                if (string.IsNullOrWhiteSpace(_codItem))
                    Erros.Add("Campo Código do item não foi informado.");
                return _codItem;
            }
            set
            {
                _codItem = value;
            }
        }
        public virtual string DESCR_COMPL { get; set; }

        public virtual decimal? QTD {
            get
            {
                // With a null quantity the lifted comparison is false, so no message is added;
                // only a set value of 0 or less, such as 0 or -1.5, is reported.
                if (_qtd <= 0)
                    Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");

                return _qtd;
             } 
            set
            {
                _qtd = value;
            }
        }
        public virtual string UNID { get; set; }
        public virtual decimal VL_ITEM { 
            get
            {
                // Zero is accepted; only a value below zero, such as -0.01, adds the message.
                if(_vlItem < 0)
                    Erros.Add("Valor total do item inválido.");

                return _vlItem;
            }
            set
            {
                _vlItem = value;
            }
        }
        public virtual decimal? VL_DESC { get; set; }
        public virtual MovimentoEstoque IND_MOV { get; set; }
        public virtual int CST_ICMS { get; set; }
        public virtual int CFOP { get; set; }
        public virtual string COD_NAT { get; set; }
        public virtual decimal? VL_BC_ICMS { get; set; }
        public virtual decimal? ALIQ_ICMS { get; set; }
        public virtual decimal? VL_ICMS { get; set; }
        public virtual decimal? VL_BC_ICMS_ST { get; set; }
        public virtual decimal? ALIQ_ST { get; set; }
        public virtual decimal? VL_ICMS_ST { get; set; }
        public virtual PeriodoDeApuracaoDoIpi? IND_APUR { get; set; }
        public virtual int? CST_IPI { get; set; }
        public virtual string COD_ENQ { get; set; }
        public virtual decimal? VL_BC_IPI { get; set; }
        public virtual decimal? ALIQ_IPI { get; set; }
        public virtual decimal? VL_IPI { get; set; }
        public virtual int CST_PIS { get; set; }
        public virtual decimal? VL_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS { get; set; }
        public virtual decimal? QUANT_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS_QUANT { get; set; }
        public virtual decimal? VL_PIS { get; set; }
        public virtual int CST_COFINS { get; set; }
        public virtual decimal? VL_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS { get; set; }
        public virtual decimal? QUANT_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS_QUANT { get; set; }
        public virtual decimal? VL_COFINS { get; set; }
        public virtual string COD_CTA { get; set; }

        /// <summary>
        /// The order of the Append calls is the column order of the line; moving one shifts every
        /// later field.
        /// </summary>
        public override string Layout()
        {
            var str = new StringBuilder();
            str.Append(string.Empty);
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(NUM_ITEM, 3));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(DESCR_COMPL));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(QTD, 0, 5, true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(UNID, 6));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, formatarZero: true));
            // IND_MOV is written as the enum's underlying integer.
            str.Append(Formatos.FormatarNumericoEfdContribuicoes((int)IND_MOV, 1));
            // The CST codes are ints but go through the alphanumeric formatter with
            // Direcao.Esquerda and the fill character '0', unlike CFOP, which uses the numeric
            // one.
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(CST_ICMS, 3, Direcao.Esquerda, '0'));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_NAT, 10, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_ICMS, 6, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS_ST, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_ST, 6, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS_ST, formatarZero: true));
            // When IND_APUR has no value, an empty alphanumeric field is written in its place
            // instead of a number.
            str.Append(IND_APUR.HasValue ? Formatos.FormatarNumericoEfdContribuicoes((int)IND_APUR.Value, 1) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1));
            // CST_IPI is written only when IND_APUR has a value; otherwise an empty field is
            // written and whatever CST_IPI holds is not output.
            str.Append(IND_APUR.HasValue ? Formatos.FormatarAlfanumericoEfdContribuicoes(CST_IPI, 2, Direcao.Esquerda, '0') : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ENQ, 3, Direcao.Esquerda, '0', true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_IPI, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_IPI, 6, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_IPI, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0'));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_PIS, 0, 3, true));
            // A null ALIQ_PIS_QUANT is written as an empty alphanumeric field rather than going
            // through the numeric formatter.
            str.Append(ALIQ_PIS_QUANT != null ? Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS_QUANT, 0, 4, true) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0'));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_COFINS, 0, 3, true));
            // Same null handling as the PIS quantity rate: null becomes an empty alphanumeric
            // field.
            str.Append(ALIQ_COFINS_QUANT != null ? Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS_QUANT, 0, 4, true) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true));
            str.Append(Formatos.Delimitador);
            // Only the two ends of the assembled line are trimmed.
            return str.ToString().Trim();
        }
    }
}
