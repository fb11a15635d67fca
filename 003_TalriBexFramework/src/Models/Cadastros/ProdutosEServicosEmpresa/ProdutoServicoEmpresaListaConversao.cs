/*
 * Repairs code collisions in a batch of product/service conversions by mutating the items in
 * place. Duplicate internal codes get fresh numbers, duplicate AbcFarma codes and barcodes are
 * cleared, and barcodes equal to an internal code are cleared. The static
 * _produtosServicosEmpresaProcessados keeps the first batch given to any instance, and the barcode
 * checks of later calls also scan it, so results depend on call order across instances.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ProdutoServicoEmpresaListaConversao
    {
        /// <summary>
        /// This is static and written only while null, so every instance shares the first list ever
        /// passed to AdicionarProdutosServicosEmpresa.
        /// </summary>
        private static IEnumerable<ProdutoServicoEmpresaConversao> _produtosServicosEmpresaProcessados;
        public IEnumerable<ProdutoServicoEmpresaConversao> ProdutosServicosEmpresa { get; private set; }

        public ProdutoServicoEmpresaListaConversao()
        {
            ProdutosServicosEmpresa = new List<ProdutoServicoEmpresaConversao>();
        }

        public void AdicionarProdutosServicosEmpresa(IEnumerable<ProdutoServicoEmpresaConversao> produtosServicosEmpresa)
        {
            ProdutosServicosEmpresa = produtosServicosEmpresa;

            // Validation runs before the first batch is stored, so on the very first call the
            // barcode checks see only that batch.
            ValidarProdutosServicosEmpresa();

            if (_produtosServicosEmpresaProcessados.IsNull())
                _produtosServicosEmpresaProcessados = produtosServicosEmpresa;
        }

        private void ValidarProdutosServicosEmpresa()
        {
            if (!ProdutosServicosEmpresa.Any())
                return;

            // Internal codes are renumbered first and barcode duplicates cleared next, so the last
            // step compares the surviving barcodes against the corrected internal codes.
            ValidarCodigoInternoProdutosServicosEmpresa();
            ValidarCodigoAbcFarmaProdutosServicos();
            ValidarCodigoBarraProdutosServicosEmpresa();
            ValidarCodigoBarrasNoCodigoInternoProdutosServicosEmpresa();
        }

        private void ValidarCodigoInternoProdutosServicosEmpresa()
        {
            var produtosServicosCodigosInternos = ProdutosServicosEmpresa.GroupBy(p => p.ProdutoServicoConversao.CodigoInterno).Where(p => p.Count() > 1).SelectMany(p => p.Select(pe => pe));

            if (!produtosServicosCodigosInternos.Any())
                return;

            // This is the highest all-digit internal code, via ToULong, or 0 through
            // DefaultIfEmpty; new codes count up from it. Example: with codes "5", "5", "", "" and
            // "7" it is 7. The first "5" is kept, the second becomes 8, and the empty ones become
            // 9 and 10.
            var maiorValorInterno = ProdutosServicosEmpresa.Where(p => !string.IsNullOrEmpty(p.ProdutoServicoConversao.CodigoInterno)
                                                                       && p.ProdutoServicoConversao.CodigoInterno.All(char.IsDigit)).Select(p => p.ProdutoServicoConversao.CodigoInterno.ToULong()).DefaultIfEmpty().Max();

            var codigosInternoNaLista = new List<string>();

            foreach (var produto in produtosServicosCodigosInternos)
            {
                var produtoConversao = produto.ProdutoServicoConversao;

                // An empty code shared by several items is renumbered for every one of them, while
                // other codes keep their first holder.
                if (produtoConversao.CodigoInterno == string.Empty)
                {
                    maiorValorInterno++;
                    produtoConversao.SetarCodigoInterno(maiorValorInterno.ToString());
                    continue;
                }

                if (codigosInternoNaLista.Contains(produtoConversao.CodigoInterno))
                {
                    maiorValorInterno++;
                    produtoConversao.SetarCodigoInterno(maiorValorInterno.ToString());
                    continue;
                }

                codigosInternoNaLista.Add(produtoConversao.CodigoInterno);
            }
        }

        private void ValidarCodigoAbcFarmaProdutosServicos()
        {
            // Only medications with a non-empty AbcFarma code count. For each code held by more
            // than one item, LastOrDefault picks the last in source order, and only that item's
            // code is cleared.
            var produtosServicosEmpresaComMedicamento = ProdutosServicosEmpresa.Where(p => !string.IsNullOrEmpty(p.ProdutoServicoConversao.ProdutoConversao.Medicamento?.CodigoAbcFarma))
                .GroupBy(p => p.ProdutoServicoConversao.ProdutoConversao.Medicamento.CodigoAbcFarma).Where(p => p.Count() > 1).Select(p => p.LastOrDefault());

            if (!produtosServicosEmpresaComMedicamento.Any())
                return;

            foreach (var produtoServicoEmpresaComMedicamento in produtosServicosEmpresaComMedicamento)
            {
                var medicamento = produtoServicoEmpresaComMedicamento?.ProdutoServicoConversao.ProdutoConversao.Medicamento;

                if (medicamento == null)
                    continue;

                medicamento.SetarCodigoAbcFarma(string.Empty);
            }
        }

        private void ValidarCodigoBarraProdutosServicosEmpresa()
        {
            // This batch comes before the stored first batch, and GroupBy keeps source order. So
            // for each shared barcode the earliest item keeps it, and each later one is reset
            // through SetarCodigoBarra(string.Empty).
            var produtosServicosEmpresaComCodigoBarra = ProdutosServicosEmpresa.Concat(_produtosServicosEmpresaProcessados ?? Enumerable.Empty<ProdutoServicoEmpresaConversao>()).Where(p => !string.IsNullOrEmpty(p.ProdutoServicoConversao.ProdutoConversao.CodigoBarra))
                   .GroupBy(p => p.ProdutoServicoConversao.ProdutoConversao.CodigoBarra).Where(p => p.Count() > 1).SelectMany(p => p.Select(pe => pe));

            var codigosDeBarra = new List<string>();

            foreach (var produtoServicoEmpresaComCodigoBarra in produtosServicosEmpresaComCodigoBarra)
            {
                var produtoConversao = produtoServicoEmpresaComCodigoBarra.ProdutoServicoConversao.ProdutoConversao;

                if (codigosDeBarra.Contains(produtoConversao.CodigoBarra))
                {
                    produtoConversao.SetarCodigoBarra(string.Empty);
                    continue;
                }

                codigosDeBarra.Add(produtoConversao.CodigoBarra);
            }
        }

        private void ValidarCodigoBarrasNoCodigoInternoProdutosServicosEmpresa()
        {
            // A lookup by internal code over this batch plus the stored batch. A current item
            // loses its barcode when it matches any item's internal code, including its own.
            var produtosServicosEmpresaCodigoBarraInterno = ProdutosServicosEmpresa.Concat(_produtosServicosEmpresaProcessados ?? Enumerable.Empty<ProdutoServicoEmpresaConversao>()).ToLookup(p => p.ProdutoServicoConversao.CodigoInterno);

            foreach (var produtoServicoEmpresa in ProdutosServicosEmpresa)
            {
                var produtoConversaoCodigoBarra = produtoServicoEmpresa.ProdutoServicoConversao.ProdutoConversao.CodigoBarra;

                if (produtosServicosEmpresaCodigoBarraInterno[produtoConversaoCodigoBarra].Any())
                    produtoServicoEmpresa.ProdutoServicoConversao.ProdutoConversao.SetarCodigoBarra(string.Empty);
            }
        }
    }
}
