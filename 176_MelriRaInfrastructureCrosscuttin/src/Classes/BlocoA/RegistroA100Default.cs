using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    /// <summary>
    /// One A100 line per service document; its A110 and A170 children are held in lists, and their
    /// line counts are folded into Contador.
    /// </summary>
    public sealed class RegistroA100Default : Registro, IRegistroA100
    {

        #region Fields

        private string _codPart;
        private SituacaoDoDocumentoFiscal _codSit;
        private string _numDoc;
        private DateTime _dtDoc;
        private decimal? _vlDoc;
        private decimal? _vlBcPis;
        private decimal? _vlPis;
        private decimal? _vlBcCofins;
        private decimal? _vlCofins;

        #endregion

        #region Builder

        public RegistroA100Default()
        {
            // The child lists are created empty here so the Adicionar methods and Contador work
            // before any child is added.
            RegistroA110 = new List<IRegistroA110>();
            RegistroA170 = new List<IRegistroA170>();
        }

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// 0 = Não observar erros no Registro, serão desprezados - Apenas para efeitos de documentação
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "A100"
        /// </summary>
        public override string REG
        {
            get { return "A100"; }
        }

        /// <summary>
        /// Indicador do tipo de Operação:
        /// 0- Aquisição;
        /// 1- Prestação.
        /// </summary>
        public IndicadorOperacaoDeServico IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do documento fiscal:
        /// 0- Emissão própria;
        /// 1- Terceiros.
        /// </summary>
        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do Registro 0150):
        /// No caso de aquisição o participante deve ser o prestador.
        /// No caso de prestação o participante deve ser o tomador.
        /// </summary>
        public string COD_PART
        {
            get
            {
                // The getter, not the setter, records the error, so every read (including each
                // Layout call) adds another message to Erros.
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    Erros.Add("Campo Código do participante não foi informado.");
                }
                return _codPart;
            }
            set { _codPart = value; }
        }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.3.2:
        /// Documento extemporâneo deve ser informado com “00”.
        /// Documento cancelado deve ser informado com “02”.
        /// </summary>
        public SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // Only the listed situations are rejected; any other value, including regular and
                // cancelled documents, passes without a message.
                switch (_codSit)
                {
                    case SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDeDocumentoRegular:
                    case SituacaoDoDocumentoFiscal.Denegado:
                    case SituacaoDoDocumentoFiscal.NumeracaoInutilizada:
                    case SituacaoDoDocumentoFiscal.DocumentoFiscalComplementar:
                    case SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDeDocumentoComplementar:                    
                    case SituacaoDoDocumentoFiscal.RegimeEspecialOuNormaEspecifica:
                    case SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDeDocumentoCancelado:
                        Erros.Add("Campo Código da situação inválido para o registro.");
                        break;
                }
                return _codSit;
            }
            set { _codSit = value; }
        }

        /// <summary>
        /// Série do documento fiscal
        /// Informar “S”, trata-se de uma nota fiscal de serviço.
        /// </summary>
        public string SER { get; set; }

        /// <summary>
        /// Subsérie do documento fiscal
        /// Informar sub-série do documento fiscal se existir ou informar “0”.
        /// </summary>
        public string SUB { get; set; }

        /// <summary>
        /// Número do documento fiscal.
        /// </summary>
        public string NUM_DOC
        {
            get
            {
                // A missing number still renders as "SN" so the line keeps its field, while the
                // error is recorded for the caller.
                if (string.IsNullOrWhiteSpace(_numDoc))
                {
                    Erros.Add("Campo Número do documento não foi informado, verifique!");
                    return "SN";
                }
                return _numDoc;
            }
            set { _numDoc = value; }
        }

        /// <summary>
        /// Chave da Nota Fiscal de Serviço Eletrônica.
        /// Informar só se trata de Documentos Eletrônicos, nos termos do Ajuste SINIEF 09/07.
        /// </summary>
        public string CHV_NFSE { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal.
        /// </summary>
        public DateTime DT_DOC
        {
            get
            {
                // Comparing dates only means any time on DateTime.MinValue's day counts as not
                // informed.
                if (_dtDoc.Date.Equals(DateTime.MinValue.Date))
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }
                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        /// <summary>
        /// Data da execução/conclusão do serviço.
        /// </summary>
        public DateTime? DT_EXE_SERV { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        public decimal? VL_DOC
        {
            get
            {
                // A null value compares false against zero, so a missing total passes without an
                // error; only negatives are flagged.
                if (_vlDoc < 0)
                {
                    Erros.Add("Campo Valor total do documento fiscal inválido.");
                }
                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        /// <summary>
        /// Indicador do tipo de pagamento:
        /// 0- à vista;
        /// 1- a prazo;
        /// 9- sem pagamento.
        /// </summary>
        public IndicadorFormaPagamento? IND_PGTO { get; set; }

        /// <summary>
        /// Valor Desconto.
        /// </summary>
        public decimal? VL_DESC { get; set; }

        /// <summary>
        /// Valor da base de cálculo das contribuições.
        /// </summary>
        public decimal? VL_BC_PIS
        {
            get
            {
                // As with VL_DOC, null is not flagged; only a negative base is.
                if (_vlBcPis < 0)
                {
                    Erros.Add("Campo Valor da base de cálculo do PIS inválido.");
                }
                return _vlBcPis;
            }
            set { _vlBcPis = value; }
        }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal? VL_PIS
        {
            get
            {
                if (_vlPis < 0)
                {
                    Erros.Add("Campo Valor do PIS inválido.");
                }
                return _vlPis;
            }
            set { _vlPis = value; }
        }

        /// <summary>
        /// Valor da base de cálculo da COFINS.
        /// </summary>
        public decimal? VL_BC_COFINS
        {
            get
            {
                if (_vlBcCofins < 0)
                {
                    Erros.Add("Campo Valor da base de cálculo do COFINS inválido.");
                }
                return _vlBcCofins;
            }
            set { _vlBcCofins = value; }
        }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        public decimal? VL_COFINS
        {
            get
            {
                if (_vlCofins < 0)
                {
                    Erros.Add("Campo Valor do COFINS inválido.");
                }
                return _vlCofins;
            }
            set { _vlCofins = value; }
        }

        /// <summary>
        /// Valor retido PIS na fonte.
        /// </summary>
        public decimal? VL_PIS_RET { get; set; }

        /// <summary>
        /// Valor retido COFINS na fonte.
        /// </summary>
        public decimal? VL_COFINS_RET { get; set; }

        /// <summary>
        /// Valor do ISS utilizado para apuração das contribuições.
        /// </summary>
        public decimal? VL_ISS { get; set; }

        /// <summary>
        /// Lista de Registro A110
        /// </summary>
        public List<IRegistroA110> RegistroA110 { get; set; }
        /// <summary>
        /// Fábrica do Registro A110
        /// </summary>
        public IRegistroA110 CriarRegistroA110()
        {
            return new RegistroA110Default();
        }

        public void AdicionarRegistroA110(IRegistroA110 registroA110)
        {
            RegistroA110.Add(registroA110);
        }

        /// <summary>
        /// Lista de Registro A170
        /// </summary>
        public List<IRegistroA170> RegistroA170 { get; set; }
        /// <summary>
        /// Fábrica do Registro A170
        /// </summary>
        public IRegistroA170 CriarRegistroA170()
        {
            return new RegistroA170Default();
        }

        public void AdicionarRegistroA170(IRegistroA170 registroA170)
        {
            RegistroA170.Add(registroA170);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // Field order here is the output column order; moving a term shifts every later field
            // on the line. Reading the validated properties here is what fills Erros, so Layout
            // must run before errors are inspected.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarNumericoEfdContribuicoes((int)IND_OPER, 1) +
                    Formatos.FormatarNumericoEfdContribuicoes((int)IND_EMIT, 1) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_PART, 60) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes((int)COD_SIT, 2, Direcao.Esquerda, '0') +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 20) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(SUB, 20) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC, 60) +
                    Formatos.FormatarNumericoEfdContribuicoes(CHV_NFSE, 60) +
                    Formatos.FormatarDataEfdContribuicoes(DT_DOC) +
                    (DT_EXE_SERV > DateTime.MinValue ? Formatos.FormatarDataEfdContribuicoes(DT_EXE_SERV) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_DOC, 0, 2) + 
                    (!IND_PGTO.HasValue ? Formatos.FormatarNumericoEfdContribuicoes(string.Empty, 1) : 
                                          (IND_PGTO.Value == IndicadorFormaPagamento.SemPagamento ? Formatos.FormatarNumericoEfdContribuicoes(9, 1) :
                                                                                                     Formatos.FormatarNumericoEfdContribuicoes((int)IND_PGTO.Value, 1))) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS_RET, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS_RET, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ISS, 0, 2) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Retorna o contador do Registro
        /// </summary>
        public override int Contador
        {
            // Contador is this record's own count plus every child's, so A990 and 9900 totals
            // include A110 and A170 lines. A null list counts as zero, e.g. 1 + 2 A110 + 3 A170 =
            // 6.
            get { return base.Contador + (RegistroA110 == null ? 0 : RegistroA110.Sum(r => r.Contador)) +
                                         (RegistroA170 == null ? 0 : RegistroA170.Sum(r => r.Contador)); }
        }

        #endregion

    }
}
