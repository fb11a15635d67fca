/*
 * Builds point-of-sale line items. Chained Com... methods each store one value in a field and
 * return the same factory, and Criar then picks which ProdutoServicoLocal subtype to construct.
 * Criar checks in a fixed order: an existing ItemDto, then a popular-pharmacy item, then a PBM
 * authorized product, then a service company record, then the catalog flag, and finally a plain
 * product. A setting that is never given keeps its default of null, false or zero and is passed on
 * as such. Nothing is reset after Criar, so a factory that is reused for another item still holds
 * the earlier settings.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ProdutoServicoLocalFactory
    {
        private string _informacaoPesquisa;
        private ProdutoServicoEmpresa _produtoServicoEmpresa;
        private Seletor<IPainel> _seletor;
        private ItemDto _itemDto;
        /// <summary>
        /// Only ComCatalogo sets this, and only to true, so once set it stays set for the life of
        /// this factory.
        /// </summary>
        private bool _catalogo;
        private bool _permitirEstoqueNegativo;
        private Impressora _impressora;
        private ItemFarmaciaPopularDto _itemFarmaciaPopular;
        private ProdutoAutorizado _produtoAutorizado;
        private IEnumerable<ComponenteBase> _componentesRemovidos;
        private IEnumerable<ObservacaoViewModel> _observacoes;
        private decimal _valorDescontarBeneficio;
        private string _descricaoMenuRapido;
        private decimal _valorItemMaiorValor;
        private bool _venderComValorZerado;
        private decimal _quantidadeImprimirAmbienteProducao;
        /// <summary>
        /// Forwarded only to the catalog-product and plain-product constructors.
        /// </summary>
        private bool _itemBase;

        public ProdutoServicoLocalFactory ComInformacaoPesquisa(string informacao)
        {
            _informacaoPesquisa = informacao;
            return this;
        }

        public ProdutoServicoLocalFactory ComProdutoServicoEmpresa(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            _produtoServicoEmpresa = produtoServicoEmpresa;
            return this;
        }

        public ProdutoServicoLocalFactory ComSeletor(Seletor<IPainel> seletor)
        {
            _seletor = seletor;
            return this;
        }

        public ProdutoServicoLocalFactory ComItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public ProdutoServicoLocalFactory ComCatalogo()
        {
            _catalogo = true;
            return this;
        }

        public ProdutoServicoLocalFactory ComPermissaoEstoqueNegativo(bool permitirEstoqueNegativo)
        {
            _permitirEstoqueNegativo = permitirEstoqueNegativo;
            return this;
        }

        public ProdutoServicoLocalFactory ComImpressora(Impressora impressora)
        {
            _impressora = impressora;
            return this;
        }

        public ProdutoServicoLocalFactory ComItemFarmaciaPopular(ItemFarmaciaPopularDto itemFarmaciaPopularDto)
        {
            _itemFarmaciaPopular = itemFarmaciaPopularDto;
            return this;
        }

        public ProdutoServicoLocalFactory ComProdutoAutorizadoPbm(ProdutoAutorizado produtoAutorizado)
        {
            _produtoAutorizado = produtoAutorizado;
            return this;
        }

        public ProdutoServicoLocalFactory ComComponentesRevemovidos(IEnumerable<ComponenteBase> componentesRemovidos)
        {
            _componentesRemovidos = componentesRemovidos;
            return this;
        }

        public ProdutoServicoLocalFactory ComObservacoes(IEnumerable<ObservacaoViewModel> observacoes)
        {
            _observacoes = observacoes;
            return this;
        }

        public ProdutoServicoLocalFactory ComValorDescontarBeneficio(decimal valorDescontarBeneficio)
        {
            _valorDescontarBeneficio = valorDescontarBeneficio;
            return this;
        }

        public ProdutoServicoLocalFactory ComValorItemMaiorValor(decimal valorItemMaiorValor)
        {
            _valorItemMaiorValor = valorItemMaiorValor;
            return this;
        }

        public ProdutoServicoLocalFactory ComVenderComValorZerado(bool venderComValorZerado)
        {
            _venderComValorZerado = venderComValorZerado;
            return this;
        }

        public ProdutoServicoLocalFactory ComQuantidadeImprimirAmbienteProducao(decimal quantidadeImprimirAmbienteProducao)
        {
            _quantidadeImprimirAmbienteProducao = quantidadeImprimirAmbienteProducao;
            return this;
        }

        public ProdutoServicoLocalFactory ComDescricaoMenuRapido(string descricaoMenuRapido)
        {
            _descricaoMenuRapido = descricaoMenuRapido;
            return this;
        }

        public ProdutoServicoLocalFactory ComItemBase(bool itemBase)
        {
            _itemBase = itemBase;
            return this;
        }

        /// <summary>
        /// Returns at the first branch that matches, so later settings are ignored when an earlier
        /// branch applies. For example, with both an ItemDto and a pharmacy item set, the ItemDto
        /// path wins and the pharmacy item is never used.
        /// </summary>
        public ProdutoServicoLocal Criar()
        {
            // Rebuilds an item from a saved ItemDto. The ItemDto must carry ProdutoServico,
            // because its Tipo decides between service and product.
            if (_itemDto != null)
            {
                if (_itemDto.ProdutoServico.Tipo == TipoProdutoServico.Servico)
                    return new ServicoLocal(_itemDto, HelperObject.To<ServicoEmpresa>(_produtoServicoEmpresa));

                // When no selector was given, the ProdutoLocal constructor without a selector is
                // used. Otherwise the selector is passed along so the item can reach the panels.
                if (!_seletor.IsNotNull())
                    return new ProdutoLocal(_itemDto, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa));

                return new ProdutoLocal(_seletor, _itemDto, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa));
            }

            // Pharmacy and PBM items are always built as products. The company record is converted
            // to ProdutoEmpresa, and the search text, negative-stock flag and printer are
            // forwarded with the pharmacy item.
            if (_itemFarmaciaPopular != null)
            {
                return new MedicamentoFarmaciaPopularLocal(_seletor, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa),
                    _informacaoPesquisa, _permitirEstoqueNegativo, _impressora, _itemFarmaciaPopular);
            }

            // The PBM branch is reached only when no ItemDto and no pharmacy item were set.
            if (_produtoAutorizado != null)
            {
                return new MedicamentoPbmLocal(_seletor, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa),
                    _informacaoPesquisa, _permitirEstoqueNegativo, _impressora, _produtoAutorizado);
            }

            // For items not built from an ItemDto, a type test on the company record decides
            // between service and product. The catalog flag then chooses the catalog wrapper or
            // the plain service, and only the plain service gets the search text.
            if (_produtoServicoEmpresa is ServicoEmpresa)
            {
                if (_catalogo)
                    return new ServicoCatalogoLocal(_seletor, HelperObject.To<ServicoEmpresa>(_produtoServicoEmpresa));

                return new ServicoLocal(_seletor, HelperObject.To<ServicoEmpresa>(_produtoServicoEmpresa), _informacaoPesquisa);
            }

            // Catalog products get every item setting except the search text, which only the plain
            // product below receives.
            if (_catalogo)
            {
                return new ProdutoCatalogoLocal(_seletor, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa),
                    _permitirEstoqueNegativo, _impressora, _componentesRemovidos, _observacoes, _valorDescontarBeneficio,
                    _descricaoMenuRapido, _valorItemMaiorValor, _venderComValorZerado, _quantidadeImprimirAmbienteProducao, _itemBase);
            }

            // Fallback path: a plain product that receives every collected setting, including the
            // search text.
            return new ProdutoLocal(_seletor, HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresa), _informacaoPesquisa, _permitirEstoqueNegativo, 
                _impressora, _componentesRemovidos, _observacoes, _valorDescontarBeneficio, _descricaoMenuRapido, _valorItemMaiorValor, _venderComValorZerado,
                _quantidadeImprimirAmbienteProducao, _itemBase);
        }
    }
}
