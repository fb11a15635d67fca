using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    /// <summary>
    /// One A170 item line under an A100.
    /// </summary>
    public class RegistroA170Default : Registro, IRegistroA170
    {
        #region Fields

        private int _numItem;
        private string _codItem;
        private decimal _vlItem;

        #endregion

        #region Builder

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
        /// Campo Descrição: Texto fixo contendo "A170"
        /// </summary>
        public override string REG
        {
            get { return "A170"; }
        }

        /// <summary>
        /// Número seqüencial do item
        /// </summary>
        public virtual int NUM_ITEM
        {
            get
            {
                // Only zero is flagged; a negative item number passes this check.
                if (_numItem.Equals(0))
                {
                    Erros.Add("Campo Número do item deve ser maior que zero.");
                }
                return _numItem;
            }
            set { _numItem = value; }
        }

        /// <summary>
        /// Código do item.
        /// </summary>
        public virtual string COD_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }
                return _codItem;
            }
            set { _codItem = value; }
        }

        /// <summary>
        /// Descrição complementar do item como adotado no documento fiscal.
        /// Preencher somente se DESCR_COMPL no registro 0200 estiver em branco.
        /// </summary>
        public virtual string DESCR_COMPL { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public virtual decimal VL_ITEM
        {
            get
            {
                // Zero is accepted; only a negative item value is recorded as an error.
                if (_vlItem < 0.0M)
                {
                    Erros.Add("Valor total do item inválido.");
                }
                return _vlItem;
            }
            set { _vlItem = value; }
        }

        /// <summary>
        /// Valor do desconto comercial
        /// </summary>
        public virtual decimal? VL_DESC { get; set; }

        /// <summary>
        /// Código da Base de Cálculo do Crédito Apurado, Conforme a Tabela 4.3.6
        /// Informar o código correspondente a base de cálculo de crédito , referente ao montante de itens ou serviços.
        /// Código referente à natureza da base de cálculo dos créditos, nos casos de aquisição de bens ou serviços não 
        /// sujeitos ao pagamento da contribuição. Somente preencher este campo em caso de CST Tributado, Isento, Suspenso, 
        /// Alíquota Zero ou Não-Tributado.
        /// </summary>
        public virtual CodigoBaseCalculoCredito? NAT_BC_CRED { get; set; }

        /// <summary>
        /// Indicador da origem do crédito:
        /// 0- Operação no Mercado Interno;
        /// 1- Operação de Importação.
        /// </summary>
        public virtual OrigemDoCredito? IND_ORIG_CRED { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS, conforme a Tabela indicada no item 4.3.3.
        /// </summary>
        public virtual int CST_PIS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do PIS
        /// </summary>
        public virtual decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// Quando o campo 02 (CST_PIS) for  igual a 01 ou 02 será a alíquota aplicada sobre o valor do item constante no campo 05 (VL_ITEM), 
        /// quando o campo 02 (CST_PIS) for igual a 03 será a alíquota aplicada sobre a quantidade do item constante no campo 14 (QUANT_BC_PIS)
        /// </summary>
        public virtual decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente a COFINS, conforme a Tabela indicada no item 4.3.4.
        /// </summary>
        public virtual int CST_COFINS { get; set; }

        /// <summary>
        /// Valor da base de cálculo da COFINS.
        /// Valor da base de cálculo. A base de cálculo poderá ser a receita bruta do período.
        /// </summary> 
        public virtual decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em percentual)
        /// </summary>
        public virtual decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// Valor da COFINS
        /// Valor da contribuição COFINS (operações tributadas, isentas, com suspensão, de alíquota zero ou não tributadas)
        /// </summary>
        public virtual decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Código da Conta Analítica Contábil debitada/creditada.
        /// A ser preenchido se a pessoa jurídica houver optado pela apuração em regime de caixa.
        /// </summary>
        public virtual string COD_CTA { get; set; }

        /// <summary>
        /// Campo deixado para usuário da aplicação inserir o código de custo/consultoria.
        /// </summary>
        public virtual string COD_CCUS { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // Field order is the output column order. NAT_BC_CRED and IND_ORIG_CRED render an
            // empty one-character field when null so the column count stays fixed. ALIQ_COFINS is
            // the only value given a width of 6; ALIQ_PIS uses width 0.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
            Formatos.FormatarNumericoEfdContribuicoes(NUM_ITEM, 4) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(DESCR_COMPL) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, 0, 2) +
            (NAT_BC_CRED.HasValue ? Formatos.FormatarAlfanumericoEfdContribuicoes((int)NAT_BC_CRED, 2) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
            (IND_ORIG_CRED.HasValue ? Formatos.FormatarNumericoEfdContribuicoes((int)IND_ORIG_CRED, 1) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 0, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 6, 2) +
            Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CCUS, 60) +
            Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
