/*
 * Builds the stock editor for a medicine product, where the stock kinds offered depend on the
 * medicine's therapeutic class. The constructor passes the product's stock DTO and product type to
 * the base class. ProjectedAsViewModel creates the combo and lets the base project. It then
 * resolves the stored class and passes it to OnAlterouClasseTerapeuticaEvent, which rebuilds the
 * combo options.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class EstoqueMedicamentoViewModel : EstoqueBaseViewModel
    {
        /// <summary>
        /// Kept so the projection can read the medicine's therapeutic class code, which the base
        /// class does not receive.
        /// </summary>
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public EstoqueMedicamentoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque, produtoServicoEmpresaDto.ProdutoServico.Tipo)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public override void ProjectedAsViewModel()
        {
            // The combo must exist before base.ProjectedAsViewModel runs and before the options
            // are rebuilt below.
            TiposEstoque = new TipoEstoqueLoteMedicamentoComboBoxViewModel(Dto);
            base.ProjectedAsViewModel();

            List<ClasseTerapeutica> list = new List<ClasseTerapeutica>()
            {
                new NaoInformado(),
                new Antimicrobiano(),
                new SujeitoAControleEspecial()
            };

            var classeTerapeutica = _produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.ClasseTerapeutica.Codigo;
            // An unmatched code falls back to the first entry, NaoInformado, so the event always
            // receives a class.
            OnAlterouClasseTerapeuticaEvent(null, list.FirstOrDefault(x => x.Codigo.Equals(classeTerapeutica)) ?? list.First());
        }

        public void OnAlterouClasseTerapeuticaEvent(object sender, ClasseTerapeutica classeTerapeutica)
        {
            // Options are rebuilt only while Dto is an EstoqueDtoNull; for any other stock DTO the
            // method returns and the combo keeps its current entries.
            if (!HelperObject.Is<EstoqueDtoNull>(Dto))
                return;

            TiposEstoque.Limpar();

            // Example: NaoInformado yields four options (Normal, Grade, Serial, Lote), while
            // Antimicrobiano or SujeitoAControleEspecial yields only Lote.
            if (HelperObject.Is<NaoInformado>(classeTerapeutica))
            {
                TiposEstoque.Adicionar(new Normal(new EstoqueDto()));
                TiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
                TiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
            }

            TiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));
            // Selects the first option added, which is Normal for NaoInformado and Lote otherwise.
            TiposEstoque.PosicionarNoPrimeiro();
        }
    }
}
