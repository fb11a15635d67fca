using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Registro C500: Nota fiscal/conta de energia elétrica (código 06), Nota Fiscal de Serviço de Comunicação (código 21) e Nota Fiscal de Serviço de Telecomunicação (código 22).
    /// 
    /// Neste registro devem ser informadas as notas fiscais modelo 06, 21 e 22.
    /// 
    /// A nota fiscal de entrada, modelo 01 ou 1-A, emitida por contribuinte do ICMS, no caso em que locais de entrega diferentes dos 
    /// indicados no cabeçalho da referida nota necessitem ser informados, para efeito de apropriação de créditos do ICMS, esses locais, 
    /// também devem ser informados no registro C500.
    /// </summary>
    public class RegistroC500Default : Registro, IRegistroC500
    {
        #region Membros Privados

        private string _codPart;
        private string _codMod;
        private SituacaoDoDocumentoFiscal _codSit;
        private long _numDoc;
        private DateTime _dtDoc;
        private DateTime _dtES;
        private decimal _vlDoc;
        private decimal _vlForn;

        #endregion

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public RegistroC500Default()
        {
            // The list is created up front so AdicionarRegistroC590 and Contador work on a new
            // instance before any child is added. A setter can still replace it, even with null.
            RegistroC590 = new List<IRegistroC590>();
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        /// Texto fixo contendo "C500"
        /// </summary>
        public override string REG => "C500";

        /// <summary>
        /// Indicador do tipo de operação
        /// </summary>
        public virtual TipoDeOperacao IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do documento fiscal
        /// </summary>
        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do Registro 0150). O PVA deverá permitir 60 caracteres, temporariamente, devido a compatibilidade com arquivos de maior conteúdo.
        /// </summary>
        public virtual string COD_PART
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                    Erros.Add("Campo Código do participante não foi informado.");
                return _codPart;
            }
            set => _codPart = value;
        }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        public virtual string COD_MOD
        {
            get
            {
                // Accepts only the codes listed in the separator string passed to the StringIn
                // helper. A set that includes 21 or 22 is reported as invalid, even though the
                // summary mentions them.
                if (!_codMod.StringIn("06-28-29"))
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                return _codMod;
            }
            set => _codMod = value;
        }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        public virtual SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // Denied documents and unused numbers are rejected for this record. Every other
                // situation value passes.
                if (_codSit == SituacaoDoDocumentoFiscal.Denegado ||
                    _codSit == SituacaoDoDocumentoFiscal.NumeracaoInutilizada)
                    Erros.Add("Campo Código da situação inválido para o registro.");
                return _codSit;
            }
            set => _codSit = value;
        }

        /// <summary>
        /// Série do documento fiscal. O PVA deverá permitir 4 caracteres, temporariamente, devido a compatibilidade com arquivos de maior conteúdo.
        /// </summary>
        public virtual string SER { get; set; }

        /// <summary>
        /// Preenchimento obrigatório, caso a série seja formada por 3 dígitos. O PVA deverá permitir 3 caracteres, temporariamente, devido a compatibilidade com arquivos de maior conteúdo.
        /// </summary>
        public virtual string SUB { get; set; }

        /// <summary>
        /// Código da classe de consumo de energia elétrica (Tabela 4.4.1) ou código da classe de consumo de serviços de comunicação (Tabela 4.4.5) ou código da classe de consumo serviços de telecomunicação (Tabela 4.4.6) 
        /// </summary>
        public virtual int COD_CONS { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public virtual long NUM_DOC
        {
            get
            {
                // A document number of 0 is treated as not informed.
                if (_numDoc.Equals(0L))
                    Erros.Add("Campo Número do documento não foi informado.");
                return _numDoc;
            }
            set => _numDoc = value;
        }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        public virtual DateTime DT_DOC
        {
            get
            {
                // Only the date part is compared, so default(DateTime) and any time on the minimum
                // day both count as missing.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data do documento não foi informado.");
                return _dtDoc;
            }
            set => _dtDoc = value;
        }

        /// <summary>
        /// Data da entrada ou da saída
        /// </summary>
        public virtual DateTime DT_E_S
        {
            get
            {
                if (_dtES.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data de entrada ou saída não foi informado.");
                return _dtES;
            }
            set => _dtES = value;
        }

        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        public virtual decimal VL_DOC
        {
            get
            {
                if (_vlDoc < 0)
                    Erros.Add("Campo Valor total do documento fiscal inválido.");
                return _vlDoc;
            }
            set => _vlDoc = value;
        }

        /// <summary>
        /// Valor acumulado dos descontos.
        /// </summary>
        public virtual decimal? VL_DESC { get; set; }

        /// <summary>
        /// Grupo de campos a ser preenchido quando o campo COD_MOD = "06"
        /// </summary>
        public virtual decimal VL_FORN
        {
            get
            {
                // This check runs for every model even though the field's summary ties it to model
                // 06, so a zero value is reported for 21 and 22 as well.
                if (_vlForn <= 0)
                    Erros.Add("Campo Valor total fornecido/consumido inválido ou igual a zero.");
                return _vlForn;
            }
            set => _vlForn = value;
        }

        #region Grupo de campos a ser preenchido quando para o campo COD_MOD = "21" ou "22"

        /// <summary>
        /// Valor de serviços/mercadorias não-tributados pelo ICMS.
        /// </summary>
        public virtual decimal? VL_SERV_NT { get; set; }

        /// <summary>
        /// Valor cobrado em nome de outras entidades
        /// </summary>
        public virtual decimal? VL_TERC { get; set; }

        /// <summary>
        /// Valor das despesas acessórias indicadas no documento fiscal
        /// </summary>
        public virtual decimal? VL_DA { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public virtual decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS creditado/debitado
        /// </summary>
        public virtual decimal? VL_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS substituição tributária
        /// </summary>
        public virtual decimal? VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Valor do ICMS retido por substituição tributária
        /// </summary>
        public virtual decimal? VL_ICMS_ST { get; set; }
        #endregion

        /// <summary>
        /// Código do agrupamento de informação
        /// </summary>
        public virtual string COD_INF { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor do COFINS
        /// </summary>
        public virtual decimal? VL_COFINS { get; set; }

        #region Grupo de campos a ser preenchido somente para o COD_MOD = "06" ou "28" ou "29"

        /// <summary>
        /// Código de tipo de ligação de energia elétrica
        /// </summary>
        public virtual TipoDeLigacaoEnergiaEletrica? TP_LIGACAO { get; set; }

        /// <summary>
        /// Código do grupo de tensão de energia elétrica.
        /// </summary>
        public virtual GrupoDeTensaoEnergiaEletrica? COD_GRUPO_TENSAO { get; set; }

        /// <summary>
        /// Chave do documento NF-e
        /// </summary>
        public virtual string CHV_DOCe { get; set; }

        /// <summary>
        /// Finalidade da emissão do documento eletrônico
        /// </summary>
        public virtual string FIN_DOCe { get; set; }

        /// <summary>
        /// Chave do documento eletrônico referenciado
        /// </summary>
        public virtual string CHV_DOCe_REF { get; set; }

        /// <summary>
        /// Indicador do Destino da Operação: 0 - Operação Interna; 1 – Operação Interestadual; 2 – Operação com Exterior
        /// </summary>
        public virtual string IND_DEST { get; set; }

        /// <summary>
        /// Código do município do fato gerador, conforme a Tabela do IBGE.
        /// </summary>
        public virtual string COD_MUN_DEST { get; set; }

        /// <summary>
        /// Código da conta analítica contábil
        /// </summary>
        public virtual string COD_CTA { get; set; }

        #endregion

        #region 5.965 Registro C595 - REGISTRO COMPLEMENTAR DE TOTAIS ACUMULADOS DO DOCUMENTO FISCAL MODELOS 22 E 23 (OPCIONAL) (***)

        /// <summary>
        /// Código modelo do documento fiscal referenciado
        /// </summary>
        public virtual string COD_MOD_DOC_REF { get; set; }

        #endregion

        /// <summary>
        /// Hash do documento fiscal referenciado. O PVA deverá permitir o preenchimento com 32 caracteres, temporariamente, devido a compatibilidade com arquivos de maior conteúdo.
        /// </summary>
        public string HASH_DOC_REF { get; set; }

        /// <summary>
        /// Série do documento fiscal referenciado.
        /// </summary>
        public string SER_DOC_REF { get; set; }

        /// <summary>
        /// Número do documento fiscal referenciado.
        /// </summary>
        public decimal NUM_DOC_REF { get; set; }

        /// <summary>
        /// Mês do documento fiscal
        /// </summary>
        public virtual DateTime MES_DOC_REF { get; set; }

        #region Modelo 22

        /// <summary>
        /// Energia injetada.
        /// </summary>
        public decimal ENER_INJET { get; set; }

        /// <summary>
        /// Outras deduções que não devem compor o Valor Total dos Serviços.
        /// </summary>
        public decimal OUTRAS_DED { get; set; }
        #endregion

        /// <summary>
        /// Registros C590
        /// </summary>
        public virtual List<IRegistroC590> RegistroC590 { get; set; }

        /// <summary>
        /// Cria o registro C590
        /// </summary>
        /// <returns></returns>
        public virtual IRegistroC590 CriarRegistroC590()
        {
            return new RegistroC590Default();
        }

        /// <summary>
        /// Adiciona registros C590
        /// </summary>
        /// <param name="registroC590"></param>
        public virtual void AdicionarRegistroC590(IRegistroC590 registroC590) => RegistroC590.Add(registroC590);

        /// <summary>
        /// Escreve o Layout
        /// </summary>
        /// <returns></returns>
        public override string Layout()
        {
            return (string.Empty +
                   Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal((int)IND_OPER, 1) +
                   Formatos.FormatarAlfanumericoSpedFiscal((int)IND_EMIT, 1) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal((int)COD_SIT, 2, Direcao.Esquerda, '0') +
                   Formatos.FormatarAlfanumericoSpedFiscal(SER, 4, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(SUB, 3, true) +
                   (COD_CONS > 0
                       ? Formatos.FormatarAlfanumericoSpedFiscal(COD_CONS, 2, Direcao.Esquerda, '0')
                       : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true)) +
                   Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 9) +
                   Formatos.FormatarDataSpedFiscal(DT_DOC) +
                   Formatos.FormatarDataSpedFiscal(DT_E_S) +
                   Formatos.FormatarNumericoSpedFiscal(VL_DOC, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_DESC, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_FORN, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_SERV_NT, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_TERC, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_DA, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_ST, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_ICMS_ST, 0, 2, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_INF, 6, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true) +
                   (TP_LIGACAO == null
                       ? Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true)
                       : Formatos.FormatarAlfanumericoSpedFiscal((int)TP_LIGACAO, 1)) +
                   (COD_GRUPO_TENSAO == null
                       ? Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true)
                       : Formatos.FormatarAlfanumericoSpedFiscal((int)COD_GRUPO_TENSAO,2,Direcao.Esquerda,'0')) +
                   Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Contador de linhas
        /// </summary>
        public override int Contador
        {
            get
            {
                var ret = base.Contador;
                // Each C590 child's own count is added, so this total covers this line plus all
                // nested lines. A null list counts as 0.
                ret += RegistroC590?.Sum(r => r.Contador) ?? 0;
                return ret;
            }
        }
    }
}
