/*
 * Lists a product's grades and, on save, writes them back to the product DTO together with a
 * quantity total.
 */
namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
    using MelriRa.Application.Main.Dto.Auxiliares.Tabelas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Otus.Infraestrutura.ViewModels;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class ProdutoEcommerceGradeViewModel : ViewModelDetalheBase<GradeProdutoSincronizacaoEcommerceDto, ProdutoGradeListaManutencaoDetalhe, ProdutoEcommerceGradeFichaManutencaoDetalhe>
    {
        #region ctor

        public ProdutoEcommerceGradeViewModel(List<GradeProdutoSincronizacaoEcommerceDto> dto) : base(dto) { }

        #endregion

        public override void AtualizarDto<T>(ref T dto)
        {
            var produto = dto as ProdutoSincronizacaoEcommerceDto;
            // Does nothing unless the target is a product DTO.
            if (HelperObject.IsNull(produto))
                return;

            produto.Grades = Dto;
            // Sums quantities of active lines in active grades only; e.g. an active grade with
            // lines of 2 (active) and 3 (inactive), plus an inactive grade with a line of 5, gives
            // 2.
            produto.Quantidade = Dto.Where(grade => grade.Ativo).SelectMany(item => item.Linhas.Where(linha => linha.Ativo).Select(linha => linha.Quantidade)).Sum();
        }

        /// <summary>
        /// New grades cannot be added from this list.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return false;
        }
    }
}
