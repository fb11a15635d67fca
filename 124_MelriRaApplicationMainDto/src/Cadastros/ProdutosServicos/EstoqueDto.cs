/*
 * Carries a product's stock quantities as plain settable decimals, plus report text and a list of
 * key/value rows for reports. The KnownType attributes let DataContractSerializer accept the lot,
 * grade, serial and null-object subclasses wherever this base type is declared. Every member is
 * virtual, so a subclass can pin values, as EstoqueDtoNull does.
 */
using NullGuard;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(EstoqueLoteDto))]
    [KnownType(typeof(EstoqueGradeDto))]
    [KnownType(typeof(EstoqueDtoNull))]
    [KnownType(typeof(EstoqueSerialDto))]
    public class EstoqueDto : EntityBaseDto
    {
        public virtual decimal Quantidade { get; set; }
        public virtual decimal QuantidadeSaldo { get; set; }
        public virtual decimal QuantidadeReservada { get; set; }
        public virtual decimal QuantidadeReservadaProducao { get; set; }
        public virtual decimal QuantidadeEmProducao { get; set; }
        public virtual decimal QuantidadeMaxima { get; set; }
        public virtual decimal QuantidadeMinima { get; set; }
        public virtual decimal QuantidadeConsignada { get; set; }
        /// <summary>
        /// This is fixed at true with no setter. EstoqueDtoNull returns false, which lets callers
        /// tell a real stock record from the null object.
        /// </summary>
        public virtual bool IsNormal { get { return true; } }
        public virtual bool PermiteVendaFracionada { get; set; }

        /// <summary>
        /// A new instance starts at true, while EstoqueDtoNull always reads false.
        /// </summary>
        public virtual bool PodeAdicionarEstoqueInicial { get; set; } = true;

        private string infomacoesEstoqueRelatorio = string.Empty;
        public virtual string InformacoesEstoqueRelatorio
        {
            get { return infomacoesEstoqueRelatorio; }
            set { infomacoesEstoqueRelatorio = value; }
        }
        private string infomacoesEstoqueImpresso = string.Empty;
        public virtual string InformacoesEstoqueImpresso
        {
            get { return infomacoesEstoqueImpresso; }
            set { infomacoesEstoqueImpresso = value; }
        }
        public virtual decimal QuantidadeDisponivelParaVenderComposicao { get; set; }
        public virtual decimal QuantidadeParaMontarComposicao { get; set; }
        private List<Dictionary<string, object>> informacoesEstoqueRelatorioLista = new List<Dictionary<string, object>>();
        public virtual List<Dictionary<string, object>> InformacoesEstoqueRelatorioLista
        {
            get { return informacoesEstoqueRelatorioLista; }
            set { informacoesEstoqueRelatorioLista = value; }
        }
        /// <summary>
        /// This is computed on each read and never stored. It is true when the saldo is at or above
        /// the minimum: a minimum of 5 with a saldo of 3 gives false, and a saldo of 5 or 8 gives
        /// true.
        /// </summary>
        public virtual bool QuantidadeMinimaAtingidaEmRelacaoAQuantidadeSaldo
        {
            get { return QuantidadeMinima <= QuantidadeSaldo; }
        }
    }
}
