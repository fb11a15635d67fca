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
    /// Log de Alterção do Cupom Fiscal
    /// </summary>
    public class RegistroD4 : Registro, IRegistroD4
    {
        private DateTime _dataAlteracao;

        /// <summary>
        /// Construtor do D4 através da Gravação Original D3
        /// </summary>
        /// <param name="registroD3">Registro Cupom Fiscal</param>
        /// <param name="tipoDeAlteracao">Indica Que Tipo De Informação Foi Alterado</param>
        public RegistroD4(RegistroD3 registroD3, TipoDeAlteracao tipoDeAlteracao) :
            this(DateTime.Now, registroD3.Aliquota, registroD3.NumeroDoDav, registroD3.CodigoDoProdutoOuServico,
            registroD3.Descricao, registroD3.Quantidade, registroD3.Unidade, registroD3.ValorUnitario, registroD3.DescontoSobreItem, registroD3.AcrescimoSobreItem,
            registroD3.ValorTotalLiquido, registroD3.SituacaoTributaria, registroD3.IndicadorDeCancelamento, registroD3.CasasDecimaisDaQuantidade, registroD3.CasasDecimaisDoValorUnitario,
            tipoDeAlteracao)
        { }

        /// <summary>
        /// Construtor do Log de Alterção do Cupom Fiscal
        /// </summary>
        /// <param name="dataAlteracao">Data De Alteração</param>
        /// <param name="aliquota">Aliquota</param>
        /// <param name="numeroDoDav">Número Do DAV</param>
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
        /// <param name="tipoDeAlteracao">Tipo de Alteração</param>
        public RegistroD4(DateTime dataAlteracao, decimal aliquota, long numeroDoDav, string codigoDoProdutoOuServico,
                            string descricao, decimal quantidade, string unidade, decimal valorUnitario, decimal descontoSobreItem, decimal acrescimoSobreItem,
                            decimal valorTotalLiquido, Tributacao situacaoTributaria, IndicadorDeCancelamento indicadorDeCancelamento, int casasDecimaisDaQuantidade, int casasDecimaisDoValorUnitario,
                            TipoDeAlteracao tipoDeAlteracao)
        {
            this._dataAlteracao = dataAlteracao;
            // Same rule as D3: the rate is kept only for taxed and substitution items and zeroed
            // otherwise. When built from a D3 it is already filtered, so this does nothing more.
            this.Aliquota = situacaoTributaria == Tributacao.Aliquota || situacaoTributaria == Tributacao.SubstituicaoTributaria ? aliquota : decimal.Zero;
            this.NumeroDoDav = numeroDoDav;
            // Date and time come from the same value. The date field writes only the day part and
            // HoraAlteracao writes only the time part.
            this.HoraAlteracao = dataAlteracao;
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
            this.TipoDeAlteracao = tipoDeAlteracao;
        }

        /// <summary>
        /// Tipo
        /// </summary>
        public override String REG
        {
            get { return "D4"; }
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
        /// Data da Alteração
        /// </summary>
        public DateTime DataAlteracao
        {
            get
            {
                // An unset DateTime formats as "01/01/0001", and reading it adds an error to Erros
                // but still returns the value.
                if (_dataAlteracao.FormatarData(FormatoData.DdMmAaaa) == "01/01/0001")
                    Erros.Add("Campo Data não foi informado.");
                return _dataAlteracao;
            }
            set { _dataAlteracao = value; }
        }

        /// <summary>
        /// Hora da Alteração
        /// </summary>
        public DateTime HoraAlteracao { get; set; }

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
        /// Tipo de Alteração
        /// </summary>
        public TipoDeAlteracao TipoDeAlteracao { get; set; }

        /// <summary>
        /// Layout REG
        /// </summary>
        /// <returns>String REG</returns>
        public override String Layout()
        {
            // The layout matches D3, except that the item number is replaced by a six-digit time
            // after the date and a one-character change type is added at the end, giving
            // 2+13+8+6+14+100+7+3+8+8+8+14+1+4+1+1+1+1 = 200 characters.
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(NumeroDoDav, 13)
                    + Helper.HelperDate.FormatarData(DataAlteracao, FormatoData.AaaaMmDd)
                    + HelperTime.FormatarHora(HoraAlteracao, FormatoHora.HHmmss)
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
                    + Types.Formatos.FormatarNumericoPafEcf(CasasDecimaisDoValorUnitario, 1)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(TipoDeAlteracao.RetornarDescricaoPeloValor<DescricaoAttribute>(), 1, false);
        }

        /// <summary>
        /// Obtem Registro
        /// </summary>
        /// <returns>Log de Alterção do Cupom Fiscal</returns>
        public IRegistro ObterRegistroPafNfce()
        {
            return this;
        }
    }
}
