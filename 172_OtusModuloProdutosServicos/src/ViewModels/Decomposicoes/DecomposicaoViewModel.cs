/*
 * Edits a product's component list, allowing add, update and remove only when the base allows them
 * and the company is the matrix. It is valid only when the component percentages total exactly
 * 100. A wrong total is reported as a pendency, and on update the list is written back into the
 * product DTO.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes
{
    public class DecomposicaoViewModel : ViewModelDetalheBase<ComponenteDto, ComponentePercentualListaManutencaoDetalhe
        , ComponentePercentualFichaManutencaoDetalhe>
    {
        public bool EmpresaIsMatriz { get; }

        protected override bool PodeAdicionar()
        {
            return base.PodeAdicionar() && EmpresaIsMatriz;
        }

        protected override bool PodeAtualizar(object item)
        {
            return base.PodeAtualizar(item) && EmpresaIsMatriz;
        }

        protected override bool PodeRemover(object item)
        {
            return base.PodeRemover(item) && EmpresaIsMatriz;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a ProdutoServicoEmpresaDto is left untouched, and the base
            // update is skipped.
            var produtoServicoEmpresaDto = dto as ProdutoServicoEmpresaDto;

            if (produtoServicoEmpresaDto == null)
                return;

            produtoServicoEmpresaDto.ProdutoServico.Produto.Componentes = Dto;

            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }

        public bool PercentualValido
        {
            get
            {
                if (ListaDetalheViewModel.IsNull())
                    return false;

                // The comparison is exact: three components of 33.33 total 99.99 and fail, and an
                // empty list totals 0 and fails.
                return
                    ListaDetalheViewModel.Itens.Sum(
                        x => x.Percentual)
                    ==
                    100;
            }
        }

        public override bool Valido
        {
            get { return base.Valido && ListaDetalheViewModel.IsNotNull() && PercentualValido; }
        }

        public DecomposicaoViewModel(List<ComponenteDto> dto, bool empresaIsMatriz)
            : base(dto)
        {
            EmpresaIsMatriz = empresaIsMatriz;
        }

        public override string[] Pendencies
        {
            get
            {
                // Converts the base pendencies to a list so the percentage message can be
                // appended.
                var pendencies = base.Pendencies.ToListEmptyWhenNull();

                if (!PercentualValido)
                    pendencies.Add("A soma dos percentuais deve totalizar 100%.");

                return pendencies.ToArray();
            }
        }
    }
}
