using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using DevExpress.Mvvm;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using GradeDto = MelriRa.Application.Main.Dto.Cadastros.Grades.GradeDto;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel
{
    /// <summary>
    /// Grid for registering a product. The user picks a size grid, and its row and column pairs
    /// become items with empty stock.
    /// </summary>
    public class GradeCadastroViewModel : GradeViewModelBase
    {

        public GradeCadastroViewModel(EstoqueGradeDto dto) : base(dto)
        {
            // Clearing is allowed only while initial stock can still be added, the same flag that
            // enables the grid selector.
            LimparGradeCommand = new DelegateCommand(LimparGrade, PodeLimparGrade);
        }

        /// <summary>
        /// Command da grade
        /// </summary>
        public SelecaoCommandParameter<GradeDto> GradeCommandParameter
        {
            get
            {
                // Rebuilt on every read, so the enabled flag reflects the current dto.
                // ProjectedAsViewModel raises a change notification for this property.
                return new SelecaoCommandParameter<GradeDto>("GradeListaView", CallbackGrade, Dto.PodeAdicionarEstoqueInicial);
            }
        }

        /// <summary>
        /// Callback do seletor de grades de produtos para poder criar os itens da grade do tamanho do produto.
        /// </summary>
        /// <param name="grade">Grade vinda do seletor</param>
        private void CallbackGrade(GradeDto grade)
        {
            foreach (var item in grade.Itens)
            {
                // Pairs are matched by line and column description, not by id. An existing pair is
                // skipped, so choosing the same grid twice adds nothing new. A null Descricao
                // would throw here.
                if (!ItensGrade.Itens.Any(x => x.Dto.Linha.Descricao.Equals(item.Linha.Descricao) && x.Dto.Coluna.Descricao.Equals(item.Coluna.Descricao)))
                    ItensGrade.Adicionar(new ItemGradeCadastroViewModel(new MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.GradeDto() { Linha = item.Linha, Coluna = item.Coluna, Estoque = new EstoqueDto() }));
            }
            // Project first so the new items are shown before the selection moves to the first
            // item.
            ProdutosGradeProjectedAsViewModel();
            ItensGrade.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Command para ser execultado quando uma grade for informada
        /// </summary>
        public ICommand LimparGradeCommand { get; set; }

        /// <summary>
        /// Limpar a grade informada
        /// </summary>
        private void LimparGrade()
        {
            ItensGrade.Limpar();
        }

        /// <summary> 
        /// Regra para verificar se é possível limpar a grade
        /// </summary>
        /// <returns></returns>
        private bool PodeLimparGrade()
        {
            // The clear command's can-execute uses the same rule as the grid selector.
            return Dto.PodeAdicionarEstoqueInicial;
        }

        /// <summary>
        /// Criar os itens da grade
        /// </summary>
        protected override IEnumerable<ItemGradeViewModelBase> CriarItensGrade()
        {
            return Dto.Grades.Select(x => new ItemGradeCadastroViewModel(x)).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Converte o dto na versão viewmodel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // GradeCommandParameter is computed on read, so the view must be told to read it again
            // after Dto is reprojected.
            RaisePropertyChanged(() => GradeCommandParameter);
        }

    }
}
