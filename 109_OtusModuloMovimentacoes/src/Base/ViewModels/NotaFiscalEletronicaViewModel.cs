/*
 * An abstract NF-e view model that adds a selectable list of movement sequences to the shared nota
 * fiscal behaviour. ProjectedAsViewModel fills the list from the DTO's options and selects the
 * DTO's current sequence before the base projection runs. AtualizarDto writes the selected
 * sequence, and its series, back to the DTO. The class also supplies an NF-e-specific person
 * detail view model.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class NotaFiscalEletronicaViewModel<TFinalidadeEmissaoNfe, TNaturezaOperacao> : NotaFiscalViewModel<TFinalidadeEmissaoNfe, TNaturezaOperacao>
        where TFinalidadeEmissaoNfe : FinalidadeEmissaoNFe
        where TNaturezaOperacao : INaturezaOperacao
    {
        protected NotaFiscalEletronicaViewModel()
        {

        }

        protected NotaFiscalEletronicaViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            
        }

        public Lista<SequenciaMovimentacaoDto> SequenciasMovimentacao
        {
            get { return GetProperty(() => SequenciasMovimentacao); }
            set { SetProperty(() => SequenciasMovimentacao, value); }
        }

        /// <summary>
        /// Disposes any previous detail view model before replacing it. Handlers are attached and
        /// the duplicating flag is set before projection, so the projection sees that state.
        /// </summary>
        protected override void CriarPessoaDetalheViewModel()
        {
            DisposePessoaDetalhe();
            PessoaDetalheViewModel = new PessoaNotaFiscalEletronicaDetalheViewModel(Dto.Pessoa, CallBackSetPropriedadePessoa, ValidatePessoaCommandParameter, Dto.Tipo);
            PessoaDetalheViewModel.PropertyChanged += PessoaDetalheViewModelOnPropertyChanged;
            PessoaDetalheViewModel.SetarDuplicando(Duplicando);
            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        public override void ProjectedAsViewModel()
        {
            this.SequenciasMovimentacao = new Lista<SequenciaMovimentacaoDto>();
            this.SequenciasMovimentacao.Adicionar(this.MovimentacaoDto.OpcoesSequenciaMovimentacao);
            // Selects the option whose Id equals the DTO's current sequence Id.
            this.SequenciasMovimentacao.Posicionar(x => x.Id.Equals(this.MovimentacaoDto.SequenciaMovimentacao.Id));

            // The sequence list is ready before the base projection runs.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacao = dto as MovimentacaoDto;
            if (HelperObject.IsNull(movimentacao)) return;

            // A sequence must be selected here. Serie is taken from that same sequence, so the two
            // fields always agree in the DTO.
            movimentacao.SequenciaMovimentacao = this.SequenciasMovimentacao.ItemSelecionado;
            movimentacao.Serie = this.SequenciasMovimentacao.ItemSelecionado.Serie;

            base.AtualizarDto(ref movimentacao);
        }

        /// <summary>
        /// Releases the sequence list before the base class disposes its own resources.
        /// </summary>
        public override void Dispose()
        {
            this.SequenciasMovimentacao.Dispose();
            base.Dispose();
        }
    }
}
