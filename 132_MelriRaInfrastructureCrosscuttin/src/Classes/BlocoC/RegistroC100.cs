using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// NOTA FISCAL (CÓDIGO 01), NOTA FISCAL AVULSA (CÓDIGO 1B), NOTA FISCAL DE PRODUTOR (CÓDIGO 04), NFe (CÓDIGO 55) e NFC-e (CÓDIGO 65). 
    /// </summary>
    public class RegistroC100Default : Registro, IRegistroC100
    {
        #region Atributos

        /// <summary>
        /// Backing fields let the getters below check or blank a value when it is read, instead of
        /// when it is set.
        /// </summary>
        private string _codPart;
        private string _codMod;
        private long _numDoc;
        private string _chvNfe;
        private DateTime? _dtEs;
        private SituacaoDoDocumentoFiscal _codSit;
        private DateTime _dtDoc;
        private decimal? _vlDoc;
        private decimal? _vlBcIcmsSt;
        private decimal? _vlIcmsSt;
        private decimal? _vlIpi;
        private decimal? _vlCofinsSt;
        private decimal? _vlPisSt;
        private decimal? _vlPis;
        private decimal? _vlCofins;
        private IndicadorFormaPagamento? _indPgto;
        private ModalidadeFrete? _indFrt;

        #endregion

        #region Construtor

        /// <summary>
        /// The child lists start empty so the Adicionar methods can append at once. The single
        /// child records (C101, C130, C140, C160) stay null until their Criar method runs, and
        /// Contador treats null as zero.
        /// </summary>
        public RegistroC100Default()
        {
            RegistroC110 = new List<IRegistroC110>();
            RegistroC120 = new List<IRegistroC120>();
            RegistroC165 = new List<IRegistroC165>();
            RegistroC170 = new List<IRegistroC170>();
            RegistroC190 = new List<IRegistroC190>();
            RegistroC195 = new List<IRegistroC195>();
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// The base Registro class interprets this occurrence type; this record uses
        /// EmitirDocumento, while C101 uses Informativo.
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;


        public override string REG => "C100";

        /// <summary>
        /// Indicador do tipo de operação:
        ///0- Entrada01- Saída 
        /// </summary>
        public TipoDeOperacao IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do documento fiscal:
        ///0- Emissão própria;1- Terceiros. 
        /// </summary>
        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (campo 03 do Registro 0150): 
        ///- do emitente, para as notas fiscais de entrada de emissão própria, exceto para a NFC-e (modelo 65);
        /// - do adquirente, nos demais casos. 
        /// </summary>
        public string COD_PART
        {
            get
            {
                // For model 65 (NFC-e) the participant is left out and returned as default, before
                // the check below, so an NFC-e never gets the missing-participant error.
                if (COD_MOD.Equals("65"))
                    return default;

                // Getters add messages to Erros each time they are read. Layout reads every
                // property, so calling it twice records the same message twice.
                if (string.IsNullOrWhiteSpace(_codPart))
                    Erros.Add(@"Campo Código do participante não foi informado.");

                return _codPart;
            }
            set => _codPart = value;
        }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        public string COD_MOD
        {
            get
            {
                // Every read of COD_MOD runs this check again. Many other getters read COD_MOD, so
                // one Layout call can add this message several times.
                if (!HelperString.StringIn(_codMod, new[] { "01-1B-04-55-65" }))
                    Erros.Add(@"Campo Código do modelo inválido para o registro.");

                return _codMod;
            }
            set => _codMod = value;
        }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2 
        /// </summary>
        public SituacaoDoDocumentoFiscal COD_SIT
        {
            get => _codSit;
            set => _codSit = value;
        }

        /// <summary>
        /// Série do documento fiscal informar série “único” quando aplicável (v. 003) 
        /// </summary>
        public string SER { get; set; }

        /// <summary>
        /// Número do documento fiscal 
        /// </summary>
        public long NUM_DOC
        {
            get
            {
                if (_numDoc.Equals(0))
                    Erros.Add(@"Campo Número do documento não foi informado.");

                return _numDoc;
            }
            set => _numDoc = value;
        }

        /// <summary>
        /// Chave da Nota Fiscal Eletrônica 
        /// </summary>
        public string CHV_NFE
        {
            get
            {
                // Models 55 and 65 need a key, except when the numbering was voided
                // (NumeracaoInutilizada). This check reads the backing field directly, so it adds
                // no COD_MOD message of its own.
                if (_codMod.Equals("55") || _codMod.Equals("65"))
                {
                    if (_codSit != SituacaoDoDocumentoFiscal.NumeracaoInutilizada)
                    {
                        if (string.IsNullOrWhiteSpace(_chvNfe))
                        {
                            Erros.Add(@"Campo Chave da NFe não foi informado.");
                        }
                    }
                }

                // Any model other than 55, 57 or 65 has its key cleared in the backing field
                // itself. The blank then stays even after the model changes, until the key is set
                // again.
                if (!HelperBool.In(COD_MOD, new[] { "55", "57", "65" }))
                {
                    _chvNfe = string.Empty;
                }

                return _chvNfe;
            }
            set => _chvNfe = value;
        }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        public DateTime DT_DOC
        {
            get => _dtDoc;
            set => _dtDoc = value;
        }

        /// <summary>
        ///Data da entrada ou da saída 
        /// </summary>
        public DateTime? DT_E_S
        {
            get
            {
                // A cancelled NFC-e leaves the entry/exit date blank, and skips the date check.
                if (COD_MOD.Equals("65") &&
                    COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return default;

                // When _dtEs is null the lifted comparison is false, so an unset date records no
                // error and prints as an empty field.
                if (_dtEs < _dtDoc)
                    Erros.Add("Campo Data de entrada ou saída não pode ser menor que a data do documento.");

                return string.IsNullOrWhiteSpace(_dtEs.ToString()) ? default : _dtEs;
            }
            set => _dtEs = value;
        }

        /// <summary>
        /// Valor total do documento fiscal 
        /// </summary>
        public decimal? VL_DOC
        {
            get
            {
                // A cancelled NFC-e leaves the total blank. Otherwise a negative total is reported
                // but still returned and printed.
                if (COD_MOD.Equals("65") &&
                    COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return default;

                if (_vlDoc < 0)
                    Erros.Add("Campo Valor total do documento fiscal inválido.");

                return _vlDoc;
            }
            set => _vlDoc = value;
        }

        /// <summary>
        /// Indicador do tipo de pagamento 
        /// </summary>
        public IndicadorFormaPagamento? IND_PGTO
        {
            get
            {
                // A cancelled NFC-e leaves the payment indicator blank, and Layout then prints an
                // empty field.
                if (COD_MOD.Equals("65") && COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return default;

                return _indPgto;
            }
            set => _indPgto = value;
        }

        /// <summary>
        /// Valor total do desconto 
        /// </summary>
        public decimal? VL_DESC { get; set; }

        /// <summary>
        /// Abatimento não tributado e não comercial, como por exemplo desconto na Zona Franca e em ALCA 
        /// </summary>
        public decimal? VL_ABAT_NT { get; set; }

        /// <summary>
        /// Valor total das mercadorias e serviços 
        /// </summary>
        public decimal? VL_MERC { get; set; }

        /// <summary>
        /// Indicador do tipo do frete 
        /// </summary>
        public ModalidadeFrete? IND_FRT
        {
            get
            {
                // A cancelled NFC-e leaves the freight indicator blank, and Layout then prints an
                // empty field.
                if (COD_MOD.Equals("65") && COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return default;

                return _indFrt;
            }
            set => _indFrt = value;
        }

        /// <summary>
        /// Valor do frete indicado no documento fiscal 
        /// </summary>
        public decimal? VL_FRT { get; set; }

        /// <summary>
        /// Valor do seguro indicado no documento fiscal 
        /// </summary>
        public decimal? VL_SEG { get; set; }

        /// <summary>
        /// Valor de outras despesas acessórias 
        /// </summary>
        public decimal? VL_OUT_DA { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS 
        /// </summary>
        public decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor total do ICMS 
        /// </summary>
        public decimal? VL_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS substituição tributária 
        /// </summary>
        public decimal? VL_BC_ICMS_ST
        {
            get
            {
                // NFC-e (model 65) never carries the ICMS-ST base. For any other model the stored
                // value is returned.
                if (!COD_MOD.Equals("65"))
                    return _vlBcIcmsSt;

                return default;
            }
            set => _vlBcIcmsSt = value;
        }

        /// <summary>
        /// Valor total do ICMS retido por substituição tributária 
        /// </summary>
        public decimal? VL_ICMS_ST
        {
            get
            {
                // The ICMS-ST value is blanked for model 65, whether or not the NFC-e was
                // cancelled.
                if (!COD_MOD.Equals("65"))
                    return _vlIcmsSt;

                return default;
            }
            set => _vlIcmsSt = value;
        }

        /// <summary>
        /// Valor total do IPI 
        /// </summary>
        public decimal? VL_IPI
        {
            get
            {
                // IPI is blanked for model 65 and returned as stored for every other model.
                if (!COD_MOD.Equals("65"))
                    return _vlIpi;

                return default;
            }
            set => _vlIpi = value;
        }

        /// <summary>
        /// Valor total do PIS 
        /// </summary>
        public decimal? VL_PIS
        {
            get
            {
                // PIS is blanked for model 65. Unlike the ST fields, Layout formats it without a
                // HasValue check.
                if (!COD_MOD.Equals("65"))
                    return _vlPis;

                return default;
            }
            set => _vlPis = value;
        }

        /// <summary>
        /// Valor total da COFINS 
        /// </summary>
        public decimal? VL_COFINS
        {
            get
            {
                // COFINS is blanked for model 65, and Layout formats it directly like PIS.
                if (!COD_MOD.Equals("65"))
                    return _vlCofins;

                return default;
            }
            set => _vlCofins = value;
        }

        /// <summary>
        /// Valor total do PIS retido por substituição tributária 
        /// </summary>
        public decimal? VL_PIS_ST
        {
            get
            {
                // PIS-ST is blanked for model 65, and Layout then writes an empty field for it.
                if (!COD_MOD.Equals("65"))
                    return _vlPisSt;

                return default;
            }
            set => _vlPisSt = value;
        }

        /// <summary>
        /// Valor total da COFINS retido por substituição tributária 
        /// </summary>
        public decimal? VL_COFINS_ST
        {
            get
            {
                // COFINS-ST is blanked for model 65, and Layout then writes an empty field for it.
                if (!COD_MOD.Equals("65"))
                    return _vlCofinsSt;

                return default;
            }
            set => _vlCofinsSt = value;
        }

        #region Acoplados
        #region Registro C101
        
        /// <summary>
        /// Informação complementar dos documentos fiscais nas operações interestaduais destinadas a consumidor final não contribuinte. 
        /// </summary>
        public IRegistroC101 RegistroC101 { get; set; }

        /// <summary>
        /// Criar um novo registro C101.
        /// </summary>
        public void CriarRegistroC101() => RegistroC101 = new RegistroC101Default();

        #endregion
        #region Registro C110
        
        /// <summary>
        /// Registro de Informações Complementares da Nota Fiscal
        /// </summary>
        public List<IRegistroC110> RegistroC110 { get; set; }

        /// <summary>
        /// Criar um novo registro C110.
        /// </summary>
        public IRegistroC110 CriarRegistroC110() => new RegistroC110Default();

        /// <summary>
        /// Adicionar um Registro C110 a lista de Registros C110.
        /// </summary>
        /// <param name="registroC110"></param>
        public void AdicionarRegistroC110(IRegistroC110 registroC110) => RegistroC110.Add(registroC110);

        #endregion
        #region Registro C120
        
        /// <summary>
        /// Registro de operações de importação.
        /// </summary>
        public List<IRegistroC120> RegistroC120 { get; set; }

        /// <summary>
        /// Criar um novo registro C120.
        /// </summary>
        public IRegistroC120 CriarRegistroC120() => new RegistroC120Default();

        /// <summary>
        /// Adicionar um Registro C120 a lista de Registros C120.
        /// </summary>
        /// <param name="registroC120"></param>
        public void AdicionarRegistroC120(IRegistroC120 registroC120) => RegistroC120.Add(registroC120);

        #endregion
        #region Registro C130
        
        /// <summary>
        /// Registro de ISSQN, IRRF e Previdência Social
        /// </summary>
        public IRegistroC130 RegistroC130 { get; set; }

        /// <summary>
        /// Criar um novo registro C130.
        /// </summary>
        public void CriarRegistroC130() => RegistroC130 = new RegistroC130Default();

        #endregion
        #region Registro C140
        
        /// <summary>
        /// Registro de Fatura 
        /// </summary>
        public IRegistroC140 RegistroC140 { get; set; }

        /// <summary>
        /// Criar um novo registro C140.
        /// </summary>
        public void CriarRegistroC140() => RegistroC140 = new RegistroC140Default();

        #endregion
        #region Registro C160
        
        /// <summary>
        /// Registro de Volumes Transportados 
        /// </summary>
        public IRegistroC160 RegistroC160 { get; set; }

        /// <summary>
        /// Criar um novo registro C160.
        /// </summary>
        public void CriarRegistroC160() => RegistroC160 = new RegistroC160Default();
        
        #endregion
        #region Registro C165

        /// <summary>
        /// Registro de Operações com Combustíveis
        /// </summary>
        public List<IRegistroC165> RegistroC165 { get; set; }

        /// <summary>
        /// Criar um novo registro C165.
        /// </summary>
        public IRegistroC165 CriarRegistroC165() => new RegistroC165Default();

        /// <summary>
        /// Adicionar um Registro C165 a lista de Registros C165.
        /// </summary>
        /// <param name="registroC165"></param>
        public void AdicionarRegistroC165(IRegistroC165 registroC165) => RegistroC165.Add(registroC165);

        #endregion
        #region Registro 170
        
        /// <summary>
        /// Registro dos Itens do Documento (código 01, 1B, 04 e 55)
        /// </summary>
        public List<IRegistroC170> RegistroC170 { get; set; }

        /// <summary>
        /// Criar um novo registro C170.
        /// </summary>
        public virtual IRegistroC170 CriarRegistroC170() => new RegistroC170Default();

        /// <summary>
        /// Adicionar um Registro C170 a lista de Registros C170.
        /// </summary>
        /// <param name="registroC170"></param>
        public void AdicionarRegistroC170(IRegistroC170 registroC170) => RegistroC170.Add(registroC170);

        #endregion
        #region Registro C190

        /// <summary>
        /// Registro Analítico do Documento
        /// </summary>
        public List<IRegistroC190> RegistroC190 { get; set; }

        /// <summary>
        /// Criar um novo registro C190.
        /// </summary>
        public IRegistroC190 CriarRegistroC190() => new RegistroC190Default();

        /// <summary>
        /// Adicionar um Registro C190 a lista de Registros C190.
        /// </summary>
        /// <param name="registroC190"></param>
        public void AdicionarRegistroC190(IRegistroC190 registroC190) => RegistroC190.Add(registroC190);

        #endregion
        #region Registro C195

        /// <summary>
        /// Registro de Observações do Lançamento Fiscal 
        /// </summary>
        public List<IRegistroC195> RegistroC195 { get; set; }

        /// <summary>
        /// Criar um novo registro C195.
        /// </summary>
        public IRegistroC195 CriarRegistroC195() => new RegistroC195Default();

        /// <summary>
        /// Adicionar um Registro C195 a lista de Registros C195.
        /// </summary>
        /// <param name="registroC195"></param>
        public void AdicionarRegistroC195(IRegistroC195 registroC195) => RegistroC195.Add(registroC195);

        #endregion
        #endregion
        #endregion

        #region Métodos

        /// <inheritdoc />
        public override string Layout() => $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_OPER, 1)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_EMIT, 1)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal((int)COD_SIT, 2, Direcao.Esquerda, '0')}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(SER, 3, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 9)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(CHV_NFE, 44, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarDataSpedFiscal(DT_DOC)}"
            + $"{(DT_E_S.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarDataSpedFiscal(DT_E_S) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{(VL_DOC.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_DOC, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{(IND_PGTO.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_PGTO.Value, 1) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_DESC, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_ABAT_NT, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_MERC, 0, 2, true, true)}"
            + $"{(IND_FRT.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_FRT.Value, 1) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_FRT, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_SEG, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_OUT_DA, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true, true)}"
            + $"{(VL_BC_ICMS_ST.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_ST, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{(VL_ICMS_ST.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS_ST, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{(VL_IPI.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_IPI, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true, true)}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true, true)}"
            + $"{(VL_PIS_ST.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_PIS_ST, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{(VL_COFINS_ST.HasValue ? MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_COFINS_ST, 0, 2, true, true) : MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true))}"
            + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.Delimitador}".Trim();

        /// <summary>
        /// The line count is this record plus every nested record, with each null child counted as
        /// zero. The outer parentheses only group the sum; they do not change the total.
        /// </summary>
        public override int Contador => 
            base.Contador + (RegistroC101?.Contador ?? 0)
            + ((RegistroC110?.Sum(r => r.Contador) ?? 0) 
            + (RegistroC120?.Sum(r => r.Contador) ?? 0)
            + (RegistroC130?.Contador ?? 0)
            + (RegistroC140?.Contador ?? 0)
            + (RegistroC160?.Contador ?? 0)
            + (RegistroC165?.Sum(r => r.Contador) ?? 0)
            + (RegistroC170?.Sum(r => r.Contador) ?? 0)
            + (RegistroC190?.Sum(r => r.Contador) ?? 0)
            + (RegistroC195?.Sum(r => r.Contador) ?? 0));

        #endregion
    }

    /// <summary>
    /// NOTA FISCAL (CÓDIGO 01), NOTA FISCAL AVULSA (CÓDIGO 1B), NOTA FISCAL DE PRODUTOR (CÓDIGO 04) e NFe (CÓDIGO 55).
    /// </summary>
    public class RegistroC100Versao013 : RegistroC100Default
    {
        /// <summary>
        /// Only the item factory differs, so version 013 items are created through
        /// CriarRegistroC170 while the header layout stays the same.
        /// </summary>
        public override IRegistroC170 CriarRegistroC170() => new RegistroC170Versao013();
    }
}
