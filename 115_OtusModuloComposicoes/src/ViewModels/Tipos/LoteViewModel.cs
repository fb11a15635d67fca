/*
 * Collects the data for a new lot created by an assembly: the lot number, the manufacture date and
 * the expiry date. When the typed number matches an existing lot with normal stock, it asks
 * whether to add to that lot instead. ObterDto then carries that lot's stock Id. Validation
 * applies only when AdicionarLote is set. The expiry check compares against the manufacture date
 * through a static copy.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class LoteViewModel : ViewModelDtoBase<ComposicaoMontagemDto>
    {
        /// <summary>
        /// Static so the static validator ValidarDataValidade can read it. It holds the value last
        /// set by any instance.
        /// </summary>
        private static DateTime _dataFabricacao;

        public LoteViewModel(ComposicaoMontagemDto composicaoMontagemDto) : base(composicaoMontagemDto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número do lote' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value, AlterouNumero); }
        }

        /// <summary>
        /// Runs after Numero changes. It clears any earlier match first, so a new number never
        /// keeps the old lot's stock.
        /// </summary>
        private void AlterouNumero()
        {
            EstoqueLote = null;

            var estoqueLote = Dto.Composicao.ProdutoEmpresa.Estoque as EstoqueLoteDto;

            if (estoqueLote.IsNull())
            {
                return;
            }

            // The match ignores accents and case, so "lote a" and "Lote A" find the same lot.
            var lote = estoqueLote.Lotes.FirstOrDefault(x => x.Numero.RemoveDiacritics().ToLower().Equals(Numero.RemoveDiacritics().ToLower()));

            // Only a lot whose stock is in the normal state is offered for incrementing.
            if (lote.IsNull() || !lote.Estoque.IsNormal)
            {
                return;
            }

            var mensagem = string.Format("Lote '{0}' já cadastrado! Deseja incrementar a quantidade e atualizar as datas?", Numero);

            if (DialogoFactory.MostrarDialogoSimNao(mensagem) == MessageBoxResult.Yes)
            {
                // EstoqueLote is set only on a Yes answer. A No answer leaves it null, and
                // ObterDto then builds stock without an Id.
                EstoqueLote = lote.Estoque;
            }
        }

        public EstoqueDto EstoqueLote { get; protected set; }

        [NaoPermitirDataMaiorQueDataAtual(ErrorMessage = "A 'Data de fabricação' deve ser menor ou igual a data atual.")]
        public DateTime DataFabricacao
        {
            get { return GetProperty(() => DataFabricacao); }
            set {
                SetProperty(
                    () => DataFabricacao, value, () =>
                    {
                        // The static copy is updated before Valido is raised, so the expiry rule
                        // re-checks against the new date.
                        _dataFabricacao = value;
                        RaisePropertyChanged(() => Valido);
                    });
            }
        }

        [CustomValidation(typeof(LoteViewModel), "ValidarDataValidade", ErrorMessage = "A 'Date de validade' deve ser maior que a data de fabricação.")]
        public DateTime DataValidade
        {
            get { return GetProperty(() => DataValidade); }
            set {
                SetProperty(
                    () => DataValidade, value, () => RaisePropertyChanged(() => Valido));
            }
        }

        public static ValidationResult ValidarDataValidade(object value, ValidationContext context)
        {
            var dataValidade = HelperDate.TryToDateTime(value);

            // Only the dates are compared, so an expiry equal to the manufacture date passes.
            return dataValidade.Date >= _dataFabricacao.Date ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        public bool AdicionarLote
        {
            get { return GetProperty(() => AdicionarLote); }
            set { SetProperty(() => AdicionarLote, value); }
        }

        public bool MostrarAdicionarLote
        {
            get { return GetProperty(() => MostrarAdicionarLote); }
            set { SetProperty(() => MostrarAdicionarLote, value); }
        }

        /// <summary>
        /// Defaults to a manufacture date of today and an expiry one month later. For lot-based
        /// stock, adding a lot starts on and its toggle is hidden.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DataFabricacao = DateTime.Today;
            DataValidade = DateTime.Today.AddMonths(1);
            MostrarAdicionarLote = Dto.Composicao.ProdutoEmpresa.Estoque.IsNot<EstoqueLoteDto>();
            AdicionarLote = !MostrarAdicionarLote;
        }

        public override bool Valido
        {
            get
            {
                // When no lot is being added, the lot fields are not validated at all.
                if (AdicionarLote)
                {
                    return Valid;
                }

                return true;
            }
        }

        /// <summary>
        /// The quantity passed in becomes the lot's stock quantity. The Id is copied only when the
        /// user chose to increment an existing lot.
        /// </summary>
        public LoteDto ObterDto(decimal viewModelQuantidadeAAlterar)
        {
            var estoqueDto = new EstoqueDto
            {
                Quantidade = viewModelQuantidadeAAlterar
            };
            if (EstoqueLote.IsNotNull())
            {
                estoqueDto.Id = EstoqueLote.Id;
            }
            return new LoteDto
            {
                Numero = Numero,
                DataFabricacao = DataFabricacao,
                DataValidade = DataValidade,
                Estoque = estoqueDto
            };
        }
    }
}
