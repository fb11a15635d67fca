namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using MelriRa.Infrastructure.Crosscutting.File;
    using Attribute;
    using Enum;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using Types;

    /// <summary>
    /// Cupom Fiscal – Itens Reducao Z DAV
    /// </summary>
    public class RegistroD3 : Registro, IRegistroD3
    {
        private DateTime _dataInclusao;

        /// <summary>
        /// Construtor do Cupom Fiscal
        /// </summary>
        /// <param name="dataInclusao">Data de Inclusao</param>
        /// <param name="aliquota">Aliquota</param>
        /// <param name="numeroDoDav">Número Do DAV</param>
        /// <param name="numeroDoItem">Número Do Item</param>
        /// <param name="codigoDoProdutoOuServico">Código Do Produto Ou Serviço</param>
        /// <param name="descricao">Descrição</param>
        /// <param name="quantidade">Quantidade</param>
        /// <param name="unidade">Unidade</param>
        /// <param name="valorUnitario">Valor Unitário</param>
        /// <param name="descontoSobreItem">Desconto Sobre O Item</param>
        /// <param name="acrescimoSobreItem">Acréscimo Sobre O Item</param>
        /// <param name="valorTotalLiquido">Valor Total Líquido</param>
        /// <param name="situacaoTributaria">Situação Tributária</param>
        /// <param name="indicadorDeCancelamento">Indicador de Cancelamento</param>
        /// <param name="casasDecimaisDaQuantidade">Casas Decimais da Quantidade</param>
        /// <param name="casasDecimaisDoValorUnitario">Casas Decimais do Valor Unitário</param>
        public RegistroD3(DateTime dataInclusao, decimal aliquota, long numeroDoDav, int numeroDoItem, string codigoDoProdutoOuServico,
                            string descricao, decimal quantidade, string unidade, decimal valorUnitario, decimal descontoSobreItem, decimal acrescimoSobreItem,
                            decimal valorTotalLiquido, Tributacao situacaoTributaria, IndicadorDeCancelamento indicadorDeCancelamento, int casasDecimaisDaQuantidade, int casasDecimaisDoValorUnitario)
        {
            this._dataInclusao = dataInclusao;
            // The rate is kept only for the taxed and substitution situations; for
            // every other situation it is forced to zero, whatever the caller passes.
            this.Aliquota = situacaoTributaria == Tributacao.Aliquota || situacaoTributaria == Tributacao.SubstituicaoTributaria ? aliquota : decimal.Zero;
            this.NumeroDoDav = numeroDoDav;
            this.NumeroDoItem = numeroDoItem;
            this.CodigoDoProdutoOuServico = codigoDoProdutoOuServico;
            this.Descricao = descricao;
            this.Quantidade = quantidade;
            this.Unidade = unidade;
            this.ValorUnitario = valorUnitario;
            this.DescontoSobreItem = descontoSobreItem;
            this.AcrescimoSobreItem = acrescimoSobreItem;
            this.ValorTotalLiquido = valorTotalLiquido;
            this.SituacaoTributaria = situacaoTributaria;
            this.IndicadorDeCancelamento = indicadorDeCancelamento;
            this.CasasDecimaisDaQuantidade = casasDecimaisDaQuantidade;
            this.CasasDecimaisDoValorUnitario = casasDecimaisDoValorUnitario;
        }

        /// <summary>
        /// Tipo
        /// </summary>
        public override String REG
        {
            get { return "D3"; }
        }

        /// <summary>
        /// Tipo de Ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Número do Davce
        /// </summary>
        public Int64 NumeroDoDav { get; set; }

        /// <summary>
        /// Data da Inclusão
        /// </summary>
        public DateTime DataInclusao
        {
            get
            {
                // The default DateTime formats as "01/01/0001", so an unset date adds an error to
                // Erros each time this getter is read, while the value is still returned and
                // written to the line.
                if (_dataInclusao.FormatarData(FormatoData.DdMmAaaa) == "01/01/0001")
                    Erros.Add("Campo Data não foi informado.");
                return _dataInclusao;
            }
            set { _dataInclusao = value; }
        }

        /// <summary>
        /// Número do Item
        /// </summary>
        public Int32 NumeroDoItem { get; set; }

        /// <summary>
        /// Código do Produto ou Serviço
        /// </summary>
        public String CodigoDoProdutoOuServico { get; set; }

        /// <summary>
        /// Descrição
        /// </summary>
        public String Descricao { get; set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Unidade
        /// </summary>
        public String Unidade { get; set; }

        /// <summary>
        /// Valor Unitário
        /// </summary>
        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// Desconto sobre o Item
        /// </summary>
        public decimal DescontoSobreItem { get; set; }

        /// <summary>
        /// Acréscimo sobre o Item
        /// </summary>
        public decimal AcrescimoSobreItem { get; set; }

        /// <summary>
        /// Valor Total Líquido
        /// </summary>
        public decimal ValorTotalLiquido { get; set; }

        /// <summary>
        /// Situação Tributária
        /// </summary>
        public Tributacao SituacaoTributaria { get; set; }

        /// <summary>
        /// Alíquota
        /// </summary>
        public Decimal Aliquota { get; set; }

        /// <summary>
        /// Indicador de Cancelamento
        /// </summary>
        public IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }

        /// <summary>
        /// Casas Decimais da Quantidade
        /// </summary>
        public int CasasDecimaisDaQuantidade { get; set; }

        /// <summary>
        /// Casas Decimais do Valor Unitário
        /// </summary>
        public int CasasDecimaisDoValorUnitario { get; set; }

        /// <summary>
        /// Layout REG
        /// </summary>
        /// <returns>String REG</returns>
        public override String Layout()
        {
            // Field order and widths must stay in this sequence, since each field is found by its
            // position in the fixed-width line. Summed widths:
            // 2+13+8+3+14+100+7+3+8+8+8+14+1+4+1+1+1 = 196 characters, with the date taken as
            // eight digits.
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(NumeroDoDav, 13)
                 + Helper.HelperDate.FormatarData(DataInclusao, FormatoData.AaaaMmDd)
                 + Types.Formatos.FormatarNumericoPafEcf(NumeroDoItem, 3)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(CodigoDoProdutoOuServico, 14, false)
                 + Types.Formatos.Evidenciar(Types.Formatos.FormatarAlfanumericoPafEcf(Descricao, 100, false), ChaveValida)
                 + Types.Formatos.FormatarNumericoPafEcf(Quantidade, 7, CasasDecimaisDaQuantidade, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(Unidade, 3, false)
                 + Types.Formatos.FormatarNumericoPafEcf(ValorUnitario, 8, CasasDecimaisDoValorUnitario, false)
                 + Types.Formatos.FormatarNumericoPafEcf(DescontoSobreItem, 8, 2, false)
                 + Types.Formatos.FormatarNumericoPafEcf(AcrescimoSobreItem, 8, 2, false)
                 + Types.Formatos.FormatarNumericoPafEcf(ValorTotalLiquido, 14, 2, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(SituacaoTributaria.RetornarDescricaoPeloValor<SiglaPafAttribute>(), 1, false)
                 + Types.Formatos.FormatarNumericoPafEcf(Aliquota, 4, 2, true)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(IndicadorDeCancelamento.RetornarDescricaoPeloValor<DescricaoAttribute>(), 1, false)
                 + Types.Formatos.FormatarNumericoPafEcf(CasasDecimaisDaQuantidade, 1)
                 + Types.Formatos.FormatarNumericoPafEcf(CasasDecimaisDoValorUnitario, 1);
        }

        /// <summary>
        /// Obtem Registro
        /// </summary>
        /// <returns>Cupom Fiscal</returns>
        public IRegistro ObterRegistroPafNfce()
        {
            return this;
        }

        /// <summary>
        /// Obtém Log de Alteração
        /// </summary>
        /// <param name="registroD3Base">RegistroD3 que original na base de dados</param>
        /// <returns>RegistroD4</returns>
        public RegistroD4 ObterLog(RegistroD3 registroD3Base)
        {
            // Returns null when the stored item exists and its quantity is unchanged, so callers
            // must check for null. Changes to other fields are not logged here.
            RegistroD4 registroD4 = null;

            // With no stored item this is a new entry, and the log is built from the current
            // record as an inclusion.
            if (registroD3Base.IsNull())
                registroD4 = new RegistroD4(this, TipoDeAlteracao.Inclusao);
            else
            {
                //Se Houve Alteração da Quantidade
                if (registroD3Base.Quantidade != Quantidade)
                {
                    //Cria Registro de Alteração a Partir do Original.
                    registroD4 = new RegistroD4(registroD3Base, TipoDeAlteracao.Alteracao);
                }
            }

            return registroD4;
        }
    }
}
