/*
 * Edits a group's predefined texts as two lists: PredefinicoesCadastradas holds the available
 * ones, and PredefinicoesSelecionadas holds the chosen ones in order. Commands add typed text to
 * the available list, move items between the two lists and reorder the chosen list. After
 * ProjectedAsViewModel fills both lists, it hooks the chosen list's change event, so each later
 * change is copied straight into Dto.PredefinicoesSelecionadas. AtualizarDto writes both lists and
 * the minimum and maximum quantities to an output DTO, and Dispose unhooks the event before
 * disposing the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class PredefinicaoGrupoViewModel : ViewModelDtoBase<GrupoMenuRapidoDto>
    {
        public PredefinicaoGrupoViewModel(GrupoMenuRapidoDto dto) : base(dto)
        {
            AdicionarPredefinicaoCommand     = new DelegateCommand(AdicionarPredefinicao, PodeAdicionarPredefinicao);
            SelecionarPredefinicaoCommand    = new DelegateCommand(SelecionarPredefinicao, PodeSelecionarPredefinicao);
            // The commands exist from construction, but the lists are only created in
            // ProjectedAsViewModel, so the move commands check for null first.
            MoverParaCimaCommand             = new DelegateCommand(() => PredefinicoesSelecionadas.MoverParaCima(), () => HelperObject.IsNotNull(PredefinicoesSelecionadas) && PredefinicoesSelecionadas.PodeMoverParaCima());
            MoverParaBaixoCommand            = new DelegateCommand(() => PredefinicoesSelecionadas.MoverParaBaixo(), () => HelperObject.IsNotNull(PredefinicoesSelecionadas) && PredefinicoesSelecionadas.PodeMoverParaBaixo());
            RemoverPredefinicaoCommand       = new DelegateCommand(RemoverPredefinicao, PodeRemoverPredefinicao);

            // ProjectedAsViewModel sets these again, and there a maximum of 0 becomes 1.
            Minimo = dto.QuantidadeMinima;
            Maximo = dto.QuantidadeMaxima;
        }

        private void AdicionarPredefinicao()
        {
            PredefinicoesCadastradas.Adicionar(Predefinicao);
            // Clearing the text disables this command again, because PodeAdicionarPredefinicao
            // rejects empty or whitespace-only text such as "   ".
            Predefinicao = String.Empty;
        }

        private Boolean PodeAdicionarPredefinicao()
        {
            return String.IsNullOrWhiteSpace(Predefinicao) == false;
        }

        private void SelecionarPredefinicao()
        {
            // Both calls read ItemSelecionado, so the add must run before the remove, while the
            // item is still the selected one.
            PredefinicoesSelecionadas.Adicionar(PredefinicoesCadastradas.ItemSelecionado);
            PredefinicoesCadastradas.Remover(PredefinicoesCadastradas.ItemSelecionado);
        }

        private Boolean PodeSelecionarPredefinicao()
        {
            return PredefinicoesCadastradas.PossuiItemSelecionado;
        }

        private void RemoverPredefinicao()
        {
            // Same add-before-remove order as SelecionarPredefinicao, in the opposite direction.
            PredefinicoesCadastradas.Adicionar(PredefinicoesSelecionadas.ItemSelecionado);
            PredefinicoesSelecionadas.Remover(PredefinicoesSelecionadas.ItemSelecionado);
        }

        private Boolean PodeRemoverPredefinicao()
        {
            return PredefinicoesSelecionadas.PossuiItemSelecionado;
        }

        public String Predefinicao
        {
            get { return GetProperty(() => Predefinicao); }
            set { SetProperty(() => Predefinicao, value); }
        }

        public Int32 Minimo
        {
            get { return GetProperty(() => Minimo); }
            set { SetProperty(() => Minimo, value); }
        }

        public Int32 Maximo
        {
            get { return GetProperty(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }

        private void PredefinicoesSelecionadasOnAlterouEvent(Object sender, IEnumerable<String> enumerable)
        {
            // Mirrors the chosen list into the DTO on every change, so Dto stays current even
            // before AtualizarDto runs.
            Dto.PredefinicoesSelecionadas = PredefinicoesSelecionadas.Itens.ToListEmptyWhenNull();
        }

        public Lista<String> PredefinicoesCadastradas
        {
            get { return GetProperty(() => PredefinicoesCadastradas); }
            set { SetProperty(() => PredefinicoesCadastradas, value); }
        }

        public Lista<String> PredefinicoesSelecionadas
        {
            get { return GetProperty(() => PredefinicoesSelecionadas); }
            set { SetProperty(() => PredefinicoesSelecionadas, value); }
        }

        public IEnumerable<String> Predefinicoes
        {
            // Union merges both lists and drops duplicates, keeping first-seen order: available
            // ["A","C"] and chosen ["B","A"] give A, C, B.
            get { return PredefinicoesCadastradas.Itens.Union(PredefinicoesSelecionadas.Itens); }
        }

        public override void ProjectedAsViewModel()
        {
            PredefinicoesCadastradas = new Lista<String>();
            PredefinicoesSelecionadas = new Lista<String>();

            // Duplicate selections are removed, and Except drops chosen texts from the available
            // list: registered ["A","B","C"] with chosen ["B"] leaves ["A","C"] available.
            var selecionados = Dto.PredefinicoesSelecionadas.Distinct().ToListEmptyWhenNull();
            var cadastrados = Dto.PredefinicoesCadastradas.Except(selecionados).ToListEmptyWhenNull();

            Minimo = Dto.QuantidadeMinima;
            // A stored maximum of 0 becomes 1, while 5 stays 5.
            Maximo = Dto.QuantidadeMaxima.Equals(0) ? 1 : Dto.QuantidadeMaxima;
            PredefinicoesCadastradas.Adicionar(cadastrados);
            PredefinicoesSelecionadas.Adicionar(selecionados);

            // Subscribing after the initial fill keeps that fill from passing through the handler.
            PredefinicoesSelecionadas.AlterouEvent += PredefinicoesSelecionadasOnAlterouEvent;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoSaida = dto as GrupoMenuRapidoDto;
            // The registered set written back includes the chosen texts as well, via the
            // Predefinicoes union.
            dtoSaida.PredefinicoesCadastradas = Predefinicoes;
            dtoSaida.PredefinicoesSelecionadas = PredefinicoesSelecionadas.Itens.ToListEmptyWhenNull();
            dtoSaida.QuantidadeMinima = Minimo;
            dtoSaida.QuantidadeMaxima = Maximo;

            base.AtualizarDto(ref dtoSaida);
        }

        public System.Windows.Input.ICommand AdicionarPredefinicaoCommand { get; set; }

        public System.Windows.Input.ICommand SelecionarPredefinicaoCommand { get; set; }

        public System.Windows.Input.ICommand MoverParaCimaCommand { get; set; }

        public System.Windows.Input.ICommand MoverParaBaixoCommand { get; set; }

        public System.Windows.Input.ICommand RemoverPredefinicaoCommand { get; set; }

        public override void Dispose()
        {
            // The handler is detached before the list is disposed.
            PredefinicoesSelecionadas.AlterouEvent -= PredefinicoesSelecionadasOnAlterouEvent;
            PredefinicoesSelecionadas.Dispose();
            PredefinicoesCadastradas.Dispose();

            base.Dispose();
        }
    }
}
