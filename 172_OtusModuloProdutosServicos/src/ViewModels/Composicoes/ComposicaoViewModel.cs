/*
 * Wraps a list of component DTOs in a list-and-form detail view model whose add, update and remove
 * permissions also depend on a flag fixed at construction. When asked to update a DTO, it writes
 * its component list into the product of a ProdutoServicoEmpresaDto and then hands over to the
 * base update; any other DTO type is left untouched.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Composicoes
{
    public class ComposicaoViewModel : ViewModelDetalheBase<ComponenteDto, ComponenteListaManutencaoDetalhe,
        ComponenteFichaManutencaoDetalhe>
    {
        public ComposicaoViewModel(List<ComponenteDto> dto, bool podeAlterar)
            : base(dto)
        {
            PodeAlterar = podeAlterar;
        }

        public bool PodeAlterar { get; }

        /// <summary>
        /// Each of the three Pode overrides ANDs the base rule with PodeAlterar, so a false flag
        /// blocks the action even where the base would allow it.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return base.PodeAdicionar() && PodeAlterar;
        }

        protected override bool PodeAtualizar(object item)
        {
            return base.PodeAtualizar(item) && PodeAlterar;
        }

        protected override bool PodeRemover(object item)
        {
            return base.PodeRemover(item) && PodeAlterar;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var produtoServicoEmpresaDto = dto as ProdutoServicoEmpresaDto;

            if (produtoServicoEmpresaDto == null) return;

            // The view model's own Dto list is placed on the product before the base update runs.
            produtoServicoEmpresaDto.ProdutoServico.Produto.Componentes = Dto;
            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }


        /// <summary>
        /// Pendencies come from the list detail view model when IsLista is true, otherwise from the
        /// form detail view model.
        /// </summary>
        public override string[] Pendencies => IsLista ? ListaDetalheViewModel.Pendencies : FichaDetalheViewModel.Pendencies;
    }
}
