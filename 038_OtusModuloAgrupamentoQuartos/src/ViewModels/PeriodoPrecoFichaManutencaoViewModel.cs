/*
 * Edits one price period: its description, validity start and end, minimum stay, and a list of
 * prices keyed by guest count. ProjectedAsViewModel copies the Dto into the bindable properties
 * and fills unset dates with today's bounds, and AtualizarDto copies them back before calling the
 * base. Guest-count prices are added from the QuantidadeHospede and Preco inputs through a command
 * that blocks duplicate counts. Each row removes itself through a callback into this view model.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PeriodoPrecoFichaManutencaoViewModel
        : FichaManutencaoDetalheBase<PeriodoPrecoQuartoDto>
    {
        public PeriodoPrecoFichaManutencaoViewModel(PeriodoPrecoQuartoDto baseDto)
            : base(baseDto)
        {
            AdicionarQuantidadeHospedeCommand = new DelegateCommand(AdicionarQuantidadeHospede, PodeAdicionarQuantidadeHospede);
        }

        /// <summary>
        /// Validation rejects a null or empty description with the given message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string DescricaoPeriodo
        {
            get { return GetProperty(() => DescricaoPeriodo); }
            set { SetProperty(() => DescricaoPeriodo, value); }
        }

        public DateTime DataHoraVigenciaInicial
        {
            get { return GetProperty(() => DataHoraVigenciaInicial); }
            set { SetProperty(() => DataHoraVigenciaInicial, value); }
        }

        public DateTime DataHoraVigenciaFinal
        {
            get { return GetProperty(() => DataHoraVigenciaFinal); }
            set { SetProperty(() => DataHoraVigenciaFinal, value); }
        }

        public int EstadiaMinima
        {
            get { return GetProperty(() => EstadiaMinima); }
            set { SetProperty(() => EstadiaMinima, value); }
        }

        public Lista<ItemInclusaoPrecoPorHospede> PrecosPorQuantidadeHospede
        {
            get { return GetProperty(() => PrecosPorQuantidadeHospede); }
            set { SetProperty(() => PrecosPorQuantidadeHospede, value); }
        }

        public int QuantidadeHospede
        {
            get { return GetProperty(() => QuantidadeHospede); }
            set { SetProperty(() => QuantidadeHospede, value); }
        }

        public bool FocoQuantidadeHospede
        {
            get { return GetProperty(() => FocoQuantidadeHospede); }
            set { SetProperty(() => FocoQuantidadeHospede, value); }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public string DescricaoCampoPreco
        {
            get
            {
                // The label is read from the hourly-pricing setting on each get.
                return DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor
                         ? "Preço por hora"
                         : "Diária";
            }
        }

        private bool PodeAdicionarQuantidadeHospede()
        {
            // A guest count already in the list disables adding; with rows for 1 and 2 guests,
            // entering 2 disables the command until the value changes.
            return !PrecosPorQuantidadeHospede.Itens
                .Select(x => x.QuantidadeHospedes)
                .Contains(QuantidadeHospede);
        }

        private void AdicionarQuantidadeHospede()
        {
            // Focus is set to false first and to true at the end, so the final assignment is
            // always a change and a bound focus behavior can react again.
            FocoQuantidadeHospede = false;

            if (PrecosPorQuantidadeHospede.IsNull())
            {
                PrecosPorQuantidadeHospede = new Lista<ItemInclusaoPrecoPorHospede>();
            }

            // Each row gets RemoverPeriodoLista as its remove action.
            PrecosPorQuantidadeHospede.Adicionar(new ItemInclusaoPrecoPorHospede(
                QuantidadeHospede,
                Preco,
                RemoverPeriodoLista));

            // The inputs are cleared for the next entry.
            QuantidadeHospede = 0;
            Preco = 0m;

            FocoQuantidadeHospede = true;
        }

        protected void RemoverPeriodoLista(object obj)
        {
            // The parameter is cast with as, so anything other than a row reaches Remover as null.
            PrecosPorQuantidadeHospede.Remover(obj as ItemInclusaoPrecoPorHospede);
        }

        public override void ProjectedAsViewModel()
        {
            var dataAtual = DateTime.Now;
            DescricaoPeriodo = Dto.Descricao;
            // DateTime.MinValue marks an unset date: the start falls back to today 00:00:00 and
            // the end, below, to today 23:59:59.
            DataHoraVigenciaInicial = Dto.DataHoraVigenciaInicial == DateTime.MinValue
                                        ? new DateTime(dataAtual.Year, dataAtual.Month, dataAtual.Day, 0, 0, 0)
                                        : Dto.DataHoraVigenciaInicial;
            DataHoraVigenciaFinal = Dto.DataHoraVigenciaFinal == DateTime.MinValue
                                        ? new DateTime(dataAtual.Year, dataAtual.Month, dataAtual.Day, 23, 59, 59)
                                        : Dto.DataHoraVigenciaFinal;
            FocoQuantidadeHospede = false;
            Preco = 0;
            EstadiaMinima = Dto.EstadiaMinima;
            // The list is rebuilt from the Dto on each projection, so rows not yet written back
            // are dropped.
            PrecosPorQuantidadeHospede = new Lista<ItemInclusaoPrecoPorHospede>();

            foreach (var item in Dto.PrecoPorQuantidadeHospede)
            {
                PrecosPorQuantidadeHospede.Adicionar(new ItemInclusaoPrecoPorHospede(
                    item.QuantidadeHospede,
                    item.PrecoPeriodo,
                    RemoverPeriodoLista));
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Does nothing when dto is not a PeriodoPrecoQuartoDto.
            var dtoPreenchido = dto as PeriodoPrecoQuartoDto;

            if (dtoPreenchido.IsNull()) return;

            dtoPreenchido.Descricao = DescricaoPeriodo;
            dtoPreenchido.DataHoraVigenciaInicial = DataHoraVigenciaInicial;
            dtoPreenchido.DataHoraVigenciaFinal = DataHoraVigenciaFinal;
            dtoPreenchido.EstadiaMinima = EstadiaMinima;
            // Rows are mapped into new DTOs that replace the Dto's previous list.
            dtoPreenchido.PrecoPorQuantidadeHospede = PrecosPorQuantidadeHospede.Itens
                .Select(x => new PrecoPorQuantidadeHospedeDto
                {
                    QuantidadeHospede = x.QuantidadeHospedes,
                    PrecoPeriodo = x.PrecoPeriodo
                }).ToListEmptyWhenNull();

            // The base runs after this view model's own fields are copied.
            base.AtualizarDto(ref dtoPreenchido);
        }

        public ICommand AdicionarQuantidadeHospedeCommand { get; set; }
    }
}
