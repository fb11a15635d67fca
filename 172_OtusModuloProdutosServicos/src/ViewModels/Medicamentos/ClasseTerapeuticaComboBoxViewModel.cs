/*
 * Builds the therapeutic-class combo list for a medicine and preselects the entry whose code
 * matches the medicine's current class; Dto() turns the selection back into a new
 * ClasseTerapeuticaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class ClasseTerapeuticaComboBoxViewModel : Lista<ClasseTerapeutica>
    {
        public ClasseTerapeuticaComboBoxViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            var dto = produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.ClasseTerapeutica;

            // All three classes are offered when the stock is an EstoqueDtoNull, allows adding
            // initial stock, or is an EstoqueLoteDto; any other stock gets only NaoInformado.
            if (!(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Is<EstoqueDtoNull>() ||
                  produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.PodeAdicionarEstoqueInicial ||
                  produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Is<EstoqueLoteDto>()))
            {
                Adicionar(new NaoInformado());
            }
            else
            {
                Adicionar(new ClasseTerapeutica[]
                {
                    new NaoInformado(),
                    new Antimicrobiano(),
                    new SujeitoAControleEspecial()
                });
            }

            // In the restricted case a stored code other than NaoInformado's has no matching entry
            // in the list.
            Posicionar(x => x.Codigo == dto.Codigo);
        }

        /// <summary>
        /// Copies code and description of the selected item; MedicamentoViewModel.AtualizarDto
        /// calls this when saving.
        /// </summary>
        public ClasseTerapeuticaDto Dto()
        {
            return new ClasseTerapeuticaDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
