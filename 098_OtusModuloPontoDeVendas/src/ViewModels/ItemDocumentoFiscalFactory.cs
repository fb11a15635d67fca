/*
 * A builder that chooses which fiscal-document item to create. The With* setters store state on
 * the factory, and Criar checks that state in a fixed priority order. Settings persist across
 * Criar calls on the same instance.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemDocumentoFiscalFactory
    {
        private ProdutoServicoLocal _produtoServicoLocal;

        public ItemDocumentoFiscalFactory ComProdutoServicoLocal(ProdutoServicoLocal produtoServicoLocal)
        {
            _produtoServicoLocal = produtoServicoLocal;
            return this;
        }

        /// <summary>
        /// Starts as an EstoqueDtoNull, so products built without ComEstoque still get a non-null
        /// stock object to project.
        /// </summary>
        private EstoqueDto _estoqueDto = new EstoqueDtoNull();
        public ItemDocumentoFiscalFactory ComEstoque(EstoqueDto estoqueDto)
        {
            _estoqueDto = estoqueDto;
            return this;
        }

        private IAbastecimento _abastecimento;
        public ItemDocumentoFiscalFactory ComAbastecimento(IAbastecimento comAbastecimento)
        {
            _abastecimento = comAbastecimento;
            return this;
        }

        private bool _registroAbastecimentoManual;
        public ItemDocumentoFiscalFactory ComRegistroAbastecimentoManual(bool registroAbastecimentoManual)
        {
            _registroAbastecimentoManual = registroAbastecimentoManual;
            return this;
        }

        /// <summary>
        /// May be left null. Criar then substitutes a "nenhuma" table, which makes the fuel item
        /// take the pump's unit price.
        /// </summary>
        private TabelaPrecoLocal _tabelaPrecoLocal;
        public ItemDocumentoFiscalFactory ComTabelaPreco(TabelaPrecoLocal tabelaPrecoLocal)
        {
            _tabelaPrecoLocal = tabelaPrecoLocal;
            return this;
        }

        public ItemDocumentoFiscal Criar()
        {
            // Medication checks come first, so a Farmácia Popular or PBM product ignores any
            // abastecimento that was also set.
            var medicamentoFarmaciaPopularLocal = _produtoServicoLocal as MedicamentoFarmaciaPopularLocal;
            if (!medicamentoFarmaciaPopularLocal.IsNull())
            {
                return new ItemDocumentoFiscalFarmaciaPopular(medicamentoFarmaciaPopularLocal);
            }
            var medicamentoPbmLocal = _produtoServicoLocal as MedicamentoPbmLocal;
            if (!medicamentoPbmLocal.IsNull())
            {
                return new ItemDocumentoFiscalPbm(medicamentoPbmLocal);
            }
            // The fuel path is chosen by whether an abastecimento was supplied, not by the
            // product's type.
            if (_abastecimento.IsNotNull())
            {
                return new ItemDocumentoFiscalCombustivel(_produtoServicoLocal, _abastecimento, _registroAbastecimentoManual, _tabelaPrecoLocal ?? TabelaPrecoLocal.Criar().ComNenhuma());
            }
            // Services skip the stock projection applied to plain products below.
            if (_produtoServicoLocal is ServicoLocal)
            {
                return ItemDocumentoFiscalServico.Criar(_produtoServicoLocal);
            }

            // The fallback for every other product: it builds a product item and attaches the
            // stored stock projected through EstoqueProjection.Morfar.
            return ItemDocumentoFiscalProduto.Criar(_produtoServicoLocal).To<ItemDocumentoFiscalProduto>().ComEstoque(EstoqueProjection.Morfar(_estoqueDto, 0));
        }
    }
}
