/*
 * Wraps one stock-count item DTO for the UI. The constructor deep-copies the system stock, builds
 * a lot, grade, serial or plain stock editor view model from its runtime type, and keeps the
 * counted quantity in QuantidadeInformada. The editor calls back to refresh that quantity.
 * ObterDto writes the edited stock and counted quantity into the DTO and puts back the system
 * stock lists from copies taken before the editing flags were set. Criar builds items either from
 * a DTO or from a company product.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ItemConferenciaEstoqueViewModel : ViewModelDtoBase<ItemConferenciaEstoqueDto>
    {
        /// <summary>
        /// Copies of the system lot, serial or grade list, taken in ObterTipoEstoque. Only the one
        /// matching the stock type is set and the others stay null. ObterDto writes it back into
        /// EstoqueSistema.
        /// </summary>
        public List<LoteDto> _estoqueLote;
        public List<SerialDto> _estoqueSerial;
        public List<GradeDto> _estoqueGrade;

        public ItemConferenciaEstoqueViewModel(ItemConferenciaEstoqueDto dto)
            : base(dto)
        {
            // Deep copy, so the flags set in ObterTipoEstoque and the edits made in the editor
            // never reach dto.EstoqueSistema.
            var estoqueBase = NClone.Clone.ObjectGraph(dto.EstoqueSistema);

            TipoEstoque = ObterTipoEstoque(estoqueBase);

            // Plain stock starts the count at zero for the user to type in. Lot, grade and serial
            // stock start at the editor's quantity.
            QuantidadeInformada = estoqueBase.IsNormal ? 0 : TipoEstoque.Quantidade;
            
            Descricao = dto.Descricao;
        }

        private TipoEstoqueBaseViewModel ObterTipoEstoque(EstoqueDto estoqueDto)
        {
            estoqueDto.PodeAdicionarEstoqueInicial = true;
            TipoEstoque tipoEstoque;
            if (estoqueDto.Is<EstoqueLoteDto>())
            {
                // Cloned before the loop below, so _estoqueLote keeps the lots without the
                // PodeAdicionarEstoqueInicial flags that the loop sets on the working copy.
                var lotes = NClone.Clone.ObjectGraph(estoqueDto.To<EstoqueLoteDto>().Lotes);
                _estoqueLote = new List<LoteDto>(lotes);
                foreach (var l in ((EstoqueLoteDto)estoqueDto).Lotes)
                {
                    // A lot can hold grade stock, so the flag is also set on each grade inside it.
                    l.Estoque.PodeAdicionarEstoqueInicial = true;
                    
                    if (l.Estoque.Is<EstoqueGradeDto>())
                    {
                        foreach (var g in ((EstoqueGradeDto)l.Estoque).Grades)
                        {
                            g.Estoque.PodeAdicionarEstoqueInicial = true;
                        }
                    }
                }
                tipoEstoque = new Lote<Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel.LoteCadastroViewModel>(estoqueDto);
            }
            else if (estoqueDto.Is<EstoqueGradeDto>())
            {
                // Cloned before the flags are set, for the same reason as the lots above.
                var grede = NClone.Clone.ObjectGraph(estoqueDto.To<EstoqueGradeDto>().Grades);
                _estoqueGrade = new List<GradeDto>(grede);
                foreach (var g in ((EstoqueGradeDto)estoqueDto).Grades)
                {
                    g.Estoque.PodeAdicionarEstoqueInicial = true;
                }
                tipoEstoque = new Grade<Infraestrutura.ViewModels.Estoques.Grades.GradePrincipalCadastroViewModel>(estoqueDto);
            }

            else if (estoqueDto.Is<EstoqueSerialDto>())
            {
                var serial = NClone.Clone.ObjectGraph(estoqueDto.To<EstoqueSerialDto>().Seriais);
                _estoqueSerial = new List<SerialDto>(serial);
                tipoEstoque = new Serial<Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel.SerialCadastroViewModel>(estoqueDto);
            }

            else
            {
                tipoEstoque = new Normal(estoqueDto);
            }

            tipoEstoque.ViewModelBase.ProjectedAsViewModel();

            // The editor calls this back to copy its quantity into QuantidadeInformada.
            // TipoEstoque is read when the callback runs, after the constructor has assigned it.
            tipoEstoque.ViewModelBase.ActionSetarQuantidade(
              () => QuantidadeInformada = TipoEstoque.Dto.Quantidade);

            return tipoEstoque.ViewModelBase;
        }

        public string Descricao { get; set; }

        public decimal QuantidadeInformada
        {
            get { return GetProperty(() => QuantidadeInformada); }
            set { SetProperty(() => QuantidadeInformada, value); }
        }
        
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        /// <summary>
        /// Nothing to project here, because ObterTipoEstoque already projects the stock editor.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        public static ItemConferenciaEstoqueViewModel Criar(ItemConferenciaEstoqueDto dto)
        {
            var viewModel = new ItemConferenciaEstoqueViewModel(
                    dto
                );

            return viewModel;
        }

        public static ItemConferenciaEstoqueViewModel Criar(ProdutoServicoEmpresaDto produto)
        {
            return Criar(
                new ItemConferenciaEstoqueDto
                {
                    ProdutoServicoEmpresaReferencia = produto.Id,
                    Codigo = string.IsNullOrEmpty(produto.ProdutoServico.Produto.CodigoBarras) ? produto.ProdutoServico.CodigoInterno : produto.ProdutoServico.Produto.CodigoBarras,
                    Descricao = produto.ProdutoServico.Descricao,
                    EstoqueSistema = produto.ProdutoEmpresa.Estoque
                }
            );
        }


        public ItemConferenciaEstoqueDto ObterDto()
        {
            // The edited stock becomes EstoqueInformado and its quantity is replaced by the
            // counted one, so a count of 12 overrides whatever the editor DTO held.
            Dto.EstoqueInformado = TipoEstoque.Dto;

            Dto.EstoqueInformado.Quantidade = QuantidadeInformada;

            // Puts back the system lists from the copies taken before editing.
            if (Dto.EstoqueSistema.Is<EstoqueLoteDto>())
            {
                Dto.EstoqueSistema.To<EstoqueLoteDto>().Lotes = _estoqueLote;
            }

            if (Dto.EstoqueSistema.Is<EstoqueSerialDto>())
            {
                Dto.EstoqueSistema.To<EstoqueSerialDto>().Seriais = _estoqueSerial;
            }

            if (Dto.EstoqueSistema.Is<EstoqueGradeDto>())
            {
                Dto.EstoqueSistema.To<EstoqueGradeDto>().Grades = _estoqueGrade;
            }
            
            // Returns the same Dto instance, now changed in place.
            return Dto;
        }

        public override void Dispose()
        {
            TipoEstoque?.Dispose();
            base.Dispose();
        }

        public void Somar(ItemConferenciaEstoqueDto itemExistente)
        {
            // Needs itemExistente.EstoqueInformado to be set, as ObterDto does. For example, 5
            // counted here plus 3 in the existing item gives 8.
            QuantidadeInformada += itemExistente.EstoqueInformado.Quantidade;
        }
    }
}
