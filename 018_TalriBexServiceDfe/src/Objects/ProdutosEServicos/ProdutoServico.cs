/*
 * Builds a product or service record whose properties, apart from TipoItem, can't be reassigned
 * from outside. The constructor advances a counter owned by the caller to get the Id and sets the
 * two indicators to fixed values. It then turns the servico and grade flags into the type,
 * classification and item-kind values before copying the remaining arguments unchanged.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using System;

namespace TalriBex.ServiceDfe.Objects.ProdutosEServicos
{
    public class ProdutoServico
    {
        /// <summary>
        /// No argument is validated, so null strings and default dates are stored as given.
        /// </summary>
        public ProdutoServico(
            ref int id,
            string codigoInterno,
            string codigoDeBarras,
            string nome,
            string ncm,
            string cest,
            int idUnidadeMedida,
            decimal precoCompra,
            decimal precoVenda,
            int idTributacaoFederal,
            int idTributacaoEstadual,
            DateTime dataUltimaCompra,
            DateTime dataUltimaVenda,
            decimal quantidade,
            bool grade,
            bool servico)
        {
            // The caller's counter is incremented before use, so a counter at 0 gives this item Id
            // 1 and leaves the caller holding 1 for the next item; reusing one counter keeps Ids
            // sequential.
            id += 1;

            Id = id;
            CodigoInterno = codigoInterno;
            // Iat and Ippt always get these values, whatever the arguments.
            Iat = IndicadorArredondamentoTruncamento.Arredondamento;
            Ippt = IndicadorProducaoPropriaTerceiro.ProducaoPropria;

            // The servico flag feeds both this call and SetarTipoItem, so the type object and
            // TipoItem agree when construction ends.
            SetarTipoProdutoServico(servico);
            SetarClassificacao(grade);
            SetarTipoItem(servico);

            CodigoDeBarras = codigoDeBarras;
            Nome = nome;
            Ncm = ncm;
            Cest = cest;
            IdUnidadeMedida = idUnidadeMedida;
            PrecoCompra = precoCompra;
            PrecoVenda = precoVenda;
            IdTributacaoFederal = idTributacaoFederal;
            IdTributacaoEstadual = idTributacaoEstadual;
            DataUltimaCompra = dataUltimaCompra;
            DataUltimaVenda = dataUltimaVenda;
            Quantidade = quantidade;
        }

        /// <summary>
        /// Creates a new object and marks exactly one of its two kinds as true.
        /// </summary>
        private void SetarTipoProdutoServico(bool servico)
        {
            TipoProdutoEServico = new TipoProdutoEServico();

            if (servico)
            {
                TipoProdutoEServico.SetarTipoServico(true);
            }
            else
            {
                TipoProdutoEServico.SetarTipoProduto(true);
            }
        }

        private void SetarClassificacao(bool grade)
        {
            Classificacao = new ClassificacaoProduto();

            if (grade)
            {
                Classificacao.SetarClassificacaoGrade(true);
            }
            else
            {
                Classificacao.SetarClassificacaoNormal(true);
            }
        }

        private void SetarTipoItem(bool servico)
        {
            // true gives Servicos and false gives MercadoriaRevenda; no other TipoItem is chosen
            // here.
            TipoItem = servico ? TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa.TipoItem.Servicos : TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa.TipoItem.MercadoriaRevenda;
        }

        public int Id { get; }

        public string CodigoInterno { get; }

        public IndicadorArredondamentoTruncamento Iat { get; }

        public IndicadorProducaoPropriaTerceiro Ippt { get; }

        public TipoProdutoEServico TipoProdutoEServico { get; private set; }

        public ClassificacaoProduto Classificacao { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so it can later stop matching
        /// TipoProdutoEServico.
        /// </summary>
        public TipoItem TipoItem { get; set; }

        public string CodigoDeBarras { get; }

        public string Nome { get; }

        public string Ncm { get; }

        public string Cest { get; }

        public int IdUnidadeMedida { get; }

        public decimal PrecoCompra { get; }

        public decimal PrecoVenda { get; }

        public int IdTributacaoFederal { get; }

        public int IdTributacaoEstadual { get; }

        public DateTime DataUltimaCompra { get; }

        public DateTime DataUltimaVenda { get; }

        public decimal Quantidade { get; }

        public override string ToString()
        {
            // For example, "P01" and "7890" give "P01 - 7890"; a null part adds nothing.
            return CodigoInterno + " - " + CodigoDeBarras;
        }
    }
}
