/*
 * Manages one raw-material line of a production order: the quantity taken from stock, shown in
 * hours when the unit is "H", and the option to replace the product with another. Criar builds the
 * item's state from a DTO. When neither stock is set, it uses the required quantity directly.
 * Otherwise it goes through a stock-type view model whose callback writes the chosen stock into
 * Dto.EstoqueSaida. The replace command builds a new DTO for the chosen product, disposes the old
 * stock-type view model and runs Criar again. Quantidade writes through to
 * Dto.EstoqueSaida.Quantidade, and the hour properties convert to and from decimal hours.
 */
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Windows;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ItemEstoqueOrdemProducaoViewModel : BindableBase, IItemEstoqueOrdemProducaoViewModel
    {
        /// <summary>
        /// The owner's list of sibling items, used here only to reject a replacement product that
        /// is already listed.
        /// </summary>
        private readonly Lista<IItemEstoqueOrdemProducaoViewModel> _itens;
        /// <summary>
        /// Rebuilt from Quantidade on every read of QuantidadeEmHora.
        /// </summary>
        private DateTime _quantidadeEmHora;

        public ItemEstoqueOrdemProducaoViewModel(ItemEstoqueOrdemProducaoDto dto, bool podeEditar, Lista<IItemEstoqueOrdemProducaoViewModel> itens)
        {
            _itens = itens;
            PodeEditar = podeEditar;
            Criar(dto);
            // Computed here, after Criar, because the PodeEditar setter skips this while Dto is
            // still null. Replacement is possible only for an editable item that is not itself a
            // replacement.
            PodeSubstituir = string.IsNullOrEmpty(Dto.SubtituidoProdutoReferencia) && PodeEditar;
        }

        private void Criar(ItemEstoqueOrdemProducaoDto dto)
        {
            Dto = dto;
            // In this branch TipoEstoque stays null, and MateriaPrimaViewModel keeps such items
            // locked.
            if (dto.EstoqueSaida.IsExactlyObject<EstoqueDtoNull>() && dto.Estoque.IsExactlyObject<EstoqueDtoNull>())
            {
                //Este caso acontece nas tarefas/subtarefas de teste de produto, que são geradas sem estoque.
                //O estoque é anexado na hora de criar a ordem de produção da tarefa/subtarefa de teste de produto.
                Quantidade = dto.QuantidadeNecessaria;
            }
            else
            {
                TipoEstoque = new TipoEstoqueSaidaViewModel(dto.EstoqueSaida, dto.Estoque)
                             .ObterTipoEstoque()
                             .ViewModelBase;
                TipoEstoque.ProjectedAsViewModel();
                // Fires when the user picks stock; Dto.EstoqueSaida is replaced before Quantidade
                // is set, so the quantity lands on the new stock.
                TipoEstoque.ActionSetarQuantidade(() =>
                {
                    Dto.EstoqueSaida = TipoEstoque.Dto;
                    Quantidade = TipoEstoque.Dto.Quantidade;
                });
                // With no output stock and no stock picked, the item adopts its own stock and
                // required quantity. Dto.EstoqueSaida is assigned first because the Quantidade
                // setter writes into it. Otherwise the existing output quantity is kept.
                if (Dto.EstoqueSaida.Is<EstoqueDtoNull>() && TipoEstoque.EstoqueCommandParameter.IsNull())
                {
                    Dto.EstoqueSaida = dto.Estoque;
                    Quantidade = Dto.QuantidadeNecessaria;
                }
                else
                {
                    Quantidade = Dto.EstoqueSaida.Quantidade;
                }
            }
            MostrarQuantidadeEmHora = dto.UnidadeMedida.Equals("H");
            ToolTip = PodeSubstituir ? dto.ProdutoDescricao : "Matéria-prima substituída";
        }

        public ISelecaoCommandParameter SubstituirItemCommandParameter
        {
            get
            {
                // A new parameter is built on every read, so it always reflects the current Dto
                // and PodeSubstituir. Raising the change after a replacement makes the binding
                // fetch one for the new product.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                x =>
                {
                    if (_itens.Existe(y => y.Dto.ProdutoReferencia.Equals(x.ProdutoServico.Id)))
                    {
                        DialogoFactory.MostrarDialogoConfirma("Matéria-prima já existe na lista!");
                        return;
                    }

                    // The new DTO records the product it replaces; a non-empty value here is what
                    // blocks further replacement when PodeSubstituir is recomputed.
                    var subtituidoProdutoReferencia = Dto.ProdutoReferencia;
                    var itemEstoqueOrdemProducaoDto = new ItemEstoqueOrdemProducaoDto
                    {
                        ProdutoReferencia = x.ProdutoServico.Id,
                        ProdutoDescricao = x.ProdutoServico.ToText,
                        UnidadeMedida = x.ProdutoServico.UnidadeMedida.Sigla,
                        Estoque = x.ProdutoEmpresa.Estoque,
                        SubtituidoProdutoReferencia = subtituidoProdutoReferencia
                    };
                    // The old stock-type view model is disposed, and nulling it keeps TipoEstoque
                    // null if the new DTO falls into the no-stock branch of Criar.
                    TipoEstoque?.Dispose();
                    TipoEstoque = null;
                    Criar(itemEstoqueOrdemProducaoDto);
                    RaisePropertyChanged(() => SubstituirItemCommandParameter);
                },
                new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo != TipoProdutoServico.Servico && !x.ProdutoServico.Id.Equals(Dto.ProdutoReferencia), $"Selecione um cadastro do tipo 'Produto' diferente de {Dto.ProdutoDescricao}!"),
                PodeSubstituir);
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set
            {
                SetProperty(() => Quantidade, value, () =>
                {
                    // Dto.EstoqueSaida must be non-null whenever Quantidade changes, including
                    // when it is the null-stock object in the no-stock branch.
                    Dto.EstoqueSaida.Quantidade = Quantidade;
                });
            }
        }

        public string QuantidadeEmHorasDisplay
        {
            get
            {
                // Example: a Quantidade of 2.75 gives 2 hours and round(0.75 × 60) = 45 minutes,
                // formatted with widths 3 and 2.
                var horas = (int)Quantidade;
                var minutos = (int)Math.Round((Quantidade - horas) * 60);
                return string.Format("{0}:{1}", horas.ToStringLeftZero(3), minutos.ToStringLeftZero(2));
            }

            set
            {
                // Reads the 3 leftmost characters as hours and the 2 rightmost as minutes. For
                // example, "002:45" gives 2 × 60 + 45 = 165 minutes, and 165 / 60 = 2.75.
                var horas = value.CopiarTexto(Sentido.Esquerda, 3).ToInt();
                var minutos = value.CopiarTexto(Sentido.Direita, 2).ToInt();
                var totalMinutos = (horas * 60) + minutos;
                Quantidade = totalMinutos / 60m;
            }
        }

        public DateTime QuantidadeEmHora
        {
            get
            {
                // Rounds to whole minutes and formats as hh:mm, which keeps only the hours within
                // a day. For example, 1.5 becomes 90 minutes and "01:30", which is then parsed
                // into a DateTime.
                var timeSpan = TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60));
                _quantidadeEmHora = Convert.ToDateTime(timeSpan.ToString(@"hh\:mm"));
                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                // Only the time of day is used: 01:30 gives 90 minutes and 90 / 60 = 1.5.
                Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }
        
        public string ToolTip
        {
            get { return GetProperty(() => ToolTip); }
            set { SetProperty(() => ToolTip, value); }
        }

        public ItemEstoqueOrdemProducaoDto Dto
        {
            get { return GetProperty(() => Dto); }
            set { SetProperty(() => Dto, value); }
        }
        public bool PodeEditar
        {
            get { return GetProperty(() => PodeEditar); }
            set
            {
                // Recomputes PodeSubstituir and refreshes the replace command. During construction
                // Dto is still null, so it returns early.
                SetProperty(() => PodeEditar, value, () =>
                {
                    if (Dto.IsNull())
                        return;

                    PodeSubstituir = string.IsNullOrEmpty(Dto.SubtituidoProdutoReferencia) && PodeEditar;
                    RaisePropertyChanged(() => SubstituirItemCommandParameter);
                });
            }
        }

        public bool PodeSubstituir
        {
            get { return GetProperty(() => PodeSubstituir); }
            set { SetProperty(() => PodeSubstituir, value); }
        }
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        public ItemEstoqueOrdemProducaoDto ObterDto()
        {
            // The returned DTO's output stock always takes the Id of the item's stock; this
            // changes Dto in place.
            Dto.EstoqueSaida.Id = Dto.Estoque.Id;
            return Dto;
        }
    }
}
