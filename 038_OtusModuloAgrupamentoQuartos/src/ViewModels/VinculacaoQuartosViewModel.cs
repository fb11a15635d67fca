/*
 * Manages which room numbers belong to a grouping. The user enters an inclusive range.
 * AdicionarQuarto adds each number in it that is not already in an active grouping or in this
 * list, then reports the skipped ones in a dialog. Each added item carries RemoverQuartoLista as
 * its remove callback, and that callback refuses rooms that have hospedagens. ProjectedAsViewModel
 * loads the list from the DTO and AtualizarDto writes it back. Valido requires the base rules and
 * at least one linked room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class VinculacaoQuartosViewModel : ViewModelDtoBase<AgrupamentoQuartoDto>
    {
        public VinculacaoQuartosViewModel(AgrupamentoQuartoDto dto) : base(dto)
        {
            AdicionarQuartoCommand = new DelegateCommand(AdicionarQuarto, PodeAdicionarQuarto);
        }

        public int QuartoInicial
        {
            get { return GetProperty(() => QuartoInicial); }
            set { SetProperty(() => QuartoInicial, value); }
        }

        public int QuartoFinal
        {
            get { return GetProperty(() => QuartoFinal); }
            set { SetProperty(() => QuartoFinal, value); }
        }

        public Lista<ItemInclusaoQuarto> QuartosVinculados
        {
            get { return GetProperty(() => QuartosVinculados); }
            set { SetProperty(() => QuartosVinculados, value); }
        }

        public bool FocoQuartoInicial
        {
            get { return GetProperty(() => FocoQuartoInicial); }
            set { SetProperty(() => FocoQuartoInicial, value); }
        }

        #region Metodos

        private bool PodeAdicionarQuarto()
        {
            // Both bounds must be non-zero. A zero from the reset after each add, or from the
            // projection, disables the command.
            return QuartoInicial != 0 && QuartoFinal != 0;
        }

        private void AdicionarQuarto()
        {
            if (HelperObject.IsNull(QuartosVinculados))
            {
                QuartosVinculados = new Lista<ItemInclusaoQuarto>();
            }

            // The service call runs synchronously, and each active grouping contributes its
            // QuartosVinculados collection.
            var agrupamentosQuartosAtivos = DadosSistema
                .GetService().Canal<IAgrupamentoQuartoModuleService, IEnumerable<AgrupamentoQuartoDto>>(
                    service => service.ObterAgrupamentosAtivos()).Select(x => x.QuartosVinculados);

            var listaQuartosInvalidos = new Lista<string>();
            // The range is inclusive. With QuartoInicial 5 and QuartoFinal 3, the loop does not
            // run and nothing is added.
            for (int i = QuartoInicial; i <= QuartoFinal; i++)
            {
                // Example: for range 101 to 103 where 102 is in another active grouping, 101 and
                // 103 are added and 102 is recorded as invalid.
                if (agrupamentosQuartosAtivos.Any(x => x.Contains(i)) || QuartosVinculados.Itens.Select(x => x.Quarto).Contains(i))
                {
                    listaQuartosInvalidos.Adicionar(i.ToString());
                    continue;
                }
                QuartosVinculados.Adicionar(new ItemInclusaoQuarto(i, RemoverQuartoLista));
            }

            if (listaQuartosInvalidos.Itens.Count > 0)
            {
                // The skipped numbers are joined with commas, so the example above shows "102".
                DialogoFactory.MostrarDialogoConfirma($"Quarto(s) {string.Join(",", listaQuartosInvalidos.Itens)} não foram vinculados pois já estão vinculados a este ou a outro grupo.", false);
            }

            // The value is flipped rather than set to true, so the property changes on every add.
            FocoQuartoInicial = !FocoQuartoInicial;
            QuartoInicial = 0;
            QuartoFinal = 0;
            // Valido depends on the list contents, so listeners are told to re-read it after the
            // list changes.
            RaisePropertyChanged(() => Valido);
        }

        protected void RemoverQuartoLista(object obj)
        {
            var quarto = obj as ItemInclusaoQuarto;
            if (HelperObject.IsNull(quarto))
            {
                return;
            }

            // Result blocks the caller until the reservation lookup for this room number
            // completes.
            var hospedagens = DadosSistema.GetService()
                .Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(
                    service => service.ObterReservasPorNumeroQuarto(quarto.Quarto)).Result;
            // Any hospedagem returned for the room blocks its removal, and the list is left
            // unchanged.
            if (hospedagens.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("O quarto selecionado possui pendências e/ou está ocupado, não é possível realizar a exclusão.", false);
                return;
            }

            QuartosVinculados.Remover(quarto);
            RaisePropertyChanged(() => Valido);
        }

        #endregion

        #region Override

        public override void ProjectedAsViewModel()
        {
            // The entry fields are reset and the list is rebuilt from Dto.QuartosVinculados, so
            // edits not yet written back are discarded.
            FocoQuartoInicial = true;
            QuartoInicial = 0;
            QuartoFinal = 0;
            QuartosVinculados = new Lista<ItemInclusaoQuarto>();
            foreach (var quarto in Dto.QuartosVinculados)
            {
                QuartosVinculados.Adicionar(new ItemInclusaoQuarto(quarto, RemoverQuartoLista));
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not an AgrupamentoQuartoDto is left untouched, and the base update
            // is skipped too.
            if (!(dto is AgrupamentoQuartoDto entidade))
            {
                return;
            }
            // Only the room numbers are written back. They come from a lazy Select over the
            // current items.
            entidade.QuartosVinculados = QuartosVinculados.Itens.Select(x => x.Quarto);
            base.AtualizarDto(ref entidade);
        }

        /// <summary>
        /// An empty room list makes the form invalid even when the base rules pass.
        /// </summary>
        public override bool Valido => base.Valido && QuartosVinculados.Itens.Any();
        #endregion

        public System.Windows.Input.ICommand AdicionarQuartoCommand { get; set; }

    }
}
