/*
 * Turns a sequence of ProdutoEServico service objects into one
 * ProdutoServicoEmpresaListaConversao. Each item's classification decides whether it is treated as
 * a product or a service, and which of the Setar helpers run. All helpers write into the static
 * _produtoServicoEmpresaConversao field, which ProjectModelAsConversao replaces with a new
 * instance for each item before calling them. After the custom fields are added, the object is
 * validated and returned, and the list wrapper collects the finished objects.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkAdmG4.Projections.ProdutosEServicosEmpresa.Validations;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Composicoes;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens;

namespace TalriBex.FrameworkAdmG4.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// Shared working instance for the item currently being projected; every Setar helper
        /// writes into it, so those helpers are only meaningful after ProjectModelAsConversao has
        /// assigned a new instance.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;
        
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoEServico> produtosServicos)
        {
            // ToList runs the projection for every item before the list wrapper is built; an empty
            // input yields an empty wrapper.
            var produtoServicoEmpresaConversao = produtosServicos.Select(ProjectModelAsConversao).ToList();

            var produtoServicoEmpresaListaConversao = new ProdutoServicoEmpresaListaConversao();
            produtoServicoEmpresaListaConversao.AdicionarProdutosServicosEmpresa(produtoServicoEmpresaConversao);

            return produtoServicoEmpresaListaConversao;
        }

        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoEServico produtoEServico)
        {
            //Valida Tipo
            var tipoProdutoEServico = ValidarTipoProdutoServico.TipoProdutoEServico(produtoEServico.Classificacao);
            // Both validators read the same Classificacao; for example Grade gives the product
            // type plus the grade classification.
            var classificacaoProduto = ValidarClassificacaoProduto.ClassificacaoProduto(produtoEServico.Classificacao);
            // Must come before any Setar call, otherwise the helpers would write into the previous
            // item's object.
            _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(tipoProdutoEServico, classificacaoProduto);

            //Sempre definir esses dados
            SetarProdutoServicoEmpresa(produtoEServico);
            SetarProdutoServico(produtoEServico);

            // With the shown type validator, Servico sets only the service type and every other
            // classification sets only the product type, so one of these two blocks runs per item.
            if (tipoProdutoEServico.Produto)
            {
                SetarProduto(produtoEServico);
                SetarProdutoEmpresa(produtoEServico);
                SetarEstoque(produtoEServico);
            }

            if (tipoProdutoEServico.Servico)
            {
                SetarServico(produtoEServico);
                SetarServicoEmpresa(produtoEServico);
            }

            SetarCamposPersonalizados(produtoEServico.InformacoesCamposPersonalizados);

            // Runs after all setters so it sees the fully populated object.
            _produtoServicoEmpresaConversao.ValidarProdutoServicoEmpresaConversao();

            return _produtoServicoEmpresaConversao;
        }

        private static void SetarProdutoServicoEmpresa(ProdutoEServico produtoEServico)
        {
            // The three literal zeros are passed as fixed values, not taken from the source item.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoEServico.Codigo, produtoEServico.Ncm, produtoEServico.IdTributacaoFederal, produtoEServico.PrecoVenda,
                                                                        produtoEServico.PrecoCusto, produtoEServico.PrecoCustoMedio, 0, 0, 0, produtoEServico.PercentualComissao, produtoEServico.IdSubGrupo);
        }

        private static void SetarProdutoServico(ProdutoEServico produtoEServico)
        {
            // The Iat and Ippt enums are passed as their names through GetNameEnum.
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoEServico.Codigo, produtoEServico.DataInclusao, produtoEServico.Ativo, produtoEServico.Nome,
                                                                 produtoEServico.Caracteristica, produtoEServico.CodigoInterno, produtoEServico.CodigoGenero, produtoEServico.TipoDoItem,
                                                                 produtoEServico.Vendavel, produtoEServico.Observacao, produtoEServico.Iat.GetNameEnum(), produtoEServico.Ippt.GetNameEnum(),
                                                                 string.Empty, produtoEServico.IdSubGrupo, produtoEServico.IdUnidadeMedida);
        }

        private static void SetarProduto(ProdutoEServico produtoEServico)
        {
            // The validity flag is true only when TipoValidade is ValidadePadraoProduto; the byte
            // array is always empty here.
            _produtoServicoEmpresaConversao.SetarProduto(produtoEServico.Codigo, produtoEServico.CodigoBarra, new byte[] {}, produtoEServico.PesoBruto, produtoEServico.PesoLiquido,
                                                         produtoEServico.Pesavel, produtoEServico.TipoValidade == ServiceAdmG4.Types.TipoValidade.ValidadePadraoProduto, produtoEServico.DiasValidade,
                                                         0);

            // Components are copied only for Composicao items with at least one component; a
            // Composicao with none skips this block.
            if (produtoEServico.Classificacao == ServiceAdmG4.Types.ClassificacaoProdutoServico.Composicao
                && produtoEServico.Componentes.Any())
            {
                var produtosDeComposicao = new List<dynamic>();

                foreach (var componente in produtoEServico.Componentes)
                {
                    // Each component becomes a dynamic object with IdProduto taken from the
                    // component's Codigo; two components give a list of two such objects.
                    dynamic componenteDinamico = new ExpandoObject();
                    componenteDinamico.IdProduto = componente.Codigo;
                    componenteDinamico.Quantidade = componente.Quantidade;

                    produtosDeComposicao.Add(componenteDinamico);
                }

                _produtoServicoEmpresaConversao.SetarProdutoComposicao(produtosDeComposicao);
            }
        }

        private static void SetarProdutoEmpresa(ProdutoEServico produtoEServico)
        {
            // The final flag is true only for the ConsumoProprio classification.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(produtoEServico.Codigo, produtoEServico.Localizacao, produtoEServico.Cest, produtoEServico.IdTributacaoEstadual,
                                                                produtoEServico.Fci, produtoEServico.Classificacao == ServiceAdmG4.Types.ClassificacaoProdutoServico.ConsumoProprio);
        }

        private static void SetarServico(ProdutoEServico produtoEServico)
        {
            // A null CodigoAtividade is replaced by "0", so it converts to 0.
            _produtoServicoEmpresaConversao.SetarServico((produtoEServico.CodigoAtividade ?? "0").ToInt());
        }

        private static void SetarServicoEmpresa(ProdutoEServico produtoEServico)
        {
            // When IsNull reports the item as present, its sector and municipal tax ids are used;
            // otherwise both are sent as 0.
            if (!produtoEServico.IsNull())
            {
                _produtoServicoEmpresaConversao.SetarServicoEmpresa(produtoEServico.IdSetor, produtoEServico.IdTributacaoMunicipal);
                return;
            }

            _produtoServicoEmpresaConversao.SetarServicoEmpresa(0, 0);
        }

        /// <summary>
        /// Picks one of three stock forms. A Mercadoria whose serial stock has no items, or a Grade
        /// whose stock is not a QuantidadeGrade, falls through to the normal form.
        /// </summary>
        private static void SetarEstoque(ProdutoEServico produtoEServico)
        {
            if (produtoEServico.Classificacao == ServiceAdmG4.Types.ClassificacaoProdutoServico.Grade &&
                produtoEServico.Estoque.Is<QuantidadeGrade>())
            {
                SetarEstoqueGrade(produtoEServico.Estoque.To<QuantidadeGrade>());
            }
            else if (produtoEServico.Classificacao == ServiceAdmG4.Types.ClassificacaoProdutoServico.Mercadoria &&
                produtoEServico.Estoque.Is<QuantidadeSerial>() && produtoEServico.Estoque.To<QuantidadeSerial>().Itens.Any())
            {
                SetarEstoqueSerial(produtoEServico.Estoque.To<QuantidadeSerial>());
            }
            else
            {
                // Argument order is quantity, maximum, minimum.
                _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoEServico.Estoque.Quantidade, produtoEServico.Estoque.QuantidadeMaxima, produtoEServico.Estoque.QuantidadeMinima);
            }
        }

        private static void SetarEstoqueGrade(QuantidadeGrade quantidadeGrade)
        {
            var logisticaProdutosGrade = new List<dynamic>();
            // One logistics entry per grid cell, labelled by the row and column descriptions, with
            // an empty barcode and that cell's own stock figures.
            foreach (var item in quantidadeGrade.Itens)
            {
                dynamic itemLogistica = new ExpandoObject();
                itemLogistica.CodigoBarras = string.Empty;
                itemLogistica.Linha = item.Linha.Descricao;
                itemLogistica.Coluna = item.Coluna.Descricao;
                itemLogistica.Quantidade = item.Estoque.Quantidade;
                itemLogistica.QuantidadeMinima = item.Estoque.QuantidadeMinima;
                itemLogistica.QuantidadeMaxima = item.Estoque.QuantidadeMaxima;

                logisticaProdutosGrade.Add(itemLogistica);
            }

            // The grid totals come from the QuantidadeGrade itself, not from summing the cell
            // entries.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueGrade(quantidadeGrade.Quantidade, quantidadeGrade.QuantidadeMaxima, quantidadeGrade.QuantidadeMinima, logisticaProdutosGrade);
        }

        private static void SetarEstoqueSerial(QuantidadeSerial quantidadeSerial)
        {
            // Only the serial codes are passed, in the order of the items.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueSerial(quantidadeSerial.Quantidade, quantidadeSerial.QuantidadeMaxima, quantidadeSerial.QuantidadeMinima,
                                                                             quantidadeSerial.Itens.Select(serial => serial.Codigo).ToList());
        }

        private static void SetarCamposPersonalizados(IEnumerable<InformacaoCampoPersonalizado> informacoesCamposPersonalizados)
        {
            // An empty sequence adds nothing; a null one makes the foreach throw.
            foreach (var informacoesCampoPersonalizado in informacoesCamposPersonalizados)
            {
                // Each value is added under its custom field's Codigo, always with the flag set to
                // false.
                _produtoServicoEmpresaConversao.AdicionarCampoPersonalizado(informacoesCampoPersonalizado.Informacao, informacoesCampoPersonalizado.CampoPersonalizado.Codigo, false);
            }
        }
    }
}
