using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Resources;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração do formulário de movimentações da declaração de exportação.
    /// </summary>
    public class DeclaracaoExportacaoMovimentacoesViewModel 
        : ViewModelDtoBase<IEnumerable<MovimentacaoDto>>
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoMovimentacoesViewModel"/>.
        /// </summary>
        /// <param name="dtos">Instância de <see cref="MovimentacaoDto"/>.</param>
        public DeclaracaoExportacaoMovimentacoesViewModel(IEnumerable<MovimentacaoDto> dtos)
            : base(dtos)
        {
            // The command stays disabled until a movement has been picked through the selection
            // parameter.
            AdicionarCommand = new DelegateCommand<object>(Adicionar, PodeAdicionar);
        }

        private bool PodeAdicionar(object arg)
        {
            return Movimentacao != null;
        }

        /// <summary>
        /// Comando da adicionar movimentação.
        /// </summary>
        public ICommand AdicionarCommand { get; set; }

        /// <summary>
        /// parametro do command de acao da movimentação.
        /// </summary>
        public virtual SelecaoCommandParameter<MovimentacaoDto> MovimentacaoCommandParameter
        {
            get
            {
                // A new parameter is built on every read; the selection callback stores the picked
                // movement, which also refreshes its description.
                var parametro = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView",
                    movimentacao => Movimentacao = movimentacao, true);
                // The selection list is opened with its checkbox column hidden.
                parametro.AdicionarParametro("OcultarCheckbox", true);
                return parametro;
            }
        }

        /// <summary>
        /// Inicializa a lista de movimentações a partir do dto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Rebuilds the item list from the current dto, so earlier unsaved additions to Itens
            // are replaced.
            Itens = new ListaMovimentacaoViewModel(Dto);
        }

        /// <summary>
        /// Atualiza o dto com as propriedades do viewmodel.
        /// </summary>
        /// <typeparam name="T">Parametro de entidade a ser atualizado.</typeparam>
        /// <param name="dto">Instância da entidade.</param>
        public override void AtualizarDto<T>(ref T dto)
        {
            var viewModel = dto as DeclaracaoExportacaoDto;
            // Any dto that is not a DeclaracaoExportacaoDto is left unchanged.
            if (HelperObject.IsNull(viewModel))
            {
                return;
            }
            // Replaces the declaration's invoice collection with the current list before the base
            // update runs.
            viewModel.NotasFiscaisEletronicasSaidaExportacao = Itens.Itens;
            base.AtualizarDto(ref viewModel);
        }

        /// <summary>
        /// Lista de movimentações da declaração de exportação.
        /// </summary>
        public ListaMovimentacaoViewModel Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        private void Adicionar(object obj)
        {
            // Only outgoing invoices whose operation nature has the export base type are linked;
            // every other movement gets the message below and is not added.
            if (Movimentacao.Tipo == TipoMovimentacao.NotaFiscalSaida &&
                Movimentacao?.NaturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Exportacao)
            {
                Itens.Adicionar(Movimentacao);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(Messages.SuportaSomenteMovimentacaoExportacao, false,
                    HorizontalAlignment.Center);
            }

            // The selection is always cleared, whether the movement was added or rejected, so each
            // addition needs a new pick.
            Movimentacao = null;
            // Must follow the line above: clearing Movimentacao makes its callback set the text to
            // "Número:  Série: ", and this line then clears it.
            MovimentacaoDescricao = null;
        }

        /// <summary>
        /// Descrição da movimentação que foi selecionada.
        /// </summary>
        public string MovimentacaoDescricao
        {
            get { return GetProperty(() => MovimentacaoDescricao); }
            set { SetProperty(() => MovimentacaoDescricao, value); }
        }

        /// <summary>
        /// Movimentação selecionada.
        /// </summary>
        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            // The change callback rebuilds the description, e.g. Numero 123 and Serie 1 give
            // "Número: 123 Série: 1". The setter is protected, so outside code selects only
            // through the command parameter.
            protected set { SetProperty(() => Movimentacao, value, () => MovimentacaoDescricao = $"Número: {Movimentacao?.Numero} Série: {Movimentacao?.Serie}"); }
        }
    }
}
