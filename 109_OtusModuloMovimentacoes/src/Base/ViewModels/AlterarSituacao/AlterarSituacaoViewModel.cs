/*
 * Edits the status of a movement. It offers two choices, open and finished, whose texts come from
 * SituacoesMovimentacao. When the DTO is written back, it sets the chosen status and appends one
 * history entry recording who made the change and when. CriarFormulario builds an
 * AlterarSituacaoFormulario around the same DTO, and that form builds its own
 * AlterarSituacaoViewModel again for its tab.
 */
using System;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.AlterarSituacao
{
    public class AlterarSituacaoViewModel : ViewModelDtoBase<MovimentacaoDto>, IViewModelPrincipal
    {
        #region "CONSTRUTOR"

        public AlterarSituacaoViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }

        #endregion

        #region "PROPRIEDADES"

        /// <summary>
        /// The choices the user can pick from. AtualizarDto reads the code of ItemSelecionado from
        /// this list to find the new status.
        /// </summary>
        public Lista<CodigoDescricaoDto> Situacoes
        {
            get { return GetProperty(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }

        #endregion
        public IFormulario CriarFormulario()
        {
            return new AlterarSituacaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Alterar situação";
        }

        public string ToTituloFicha()
        {
            return "Alterar situação";
        }

        /// <summary>
        /// Rebuilds the list on every projection so that it always holds exactly two entries,
        /// EmAberto followed by Finalizada. PosicionarNoPrimeiro is called after both are added, so
        /// the list starts on EmAberto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Situacoes = new Lista<CodigoDescricaoDto>();
            Situacoes.Adicionar(new CodigoDescricaoDto { Codigo = (int)MelriRa.Infrastructure.Crosscutting.Enum.TipoSituacaoMovimentacao.EmAberto, Descricao = SituacoesMovimentacao.ObterPorCodigo((int)MelriRa.Infrastructure.Crosscutting.Enum.TipoSituacaoMovimentacao.EmAberto).Descricao });
            Situacoes.Adicionar(new CodigoDescricaoDto { Codigo = (int)MelriRa.Infrastructure.Crosscutting.Enum.TipoSituacaoMovimentacao.Finalizada, Descricao = SituacoesMovimentacao.ObterPorCodigo((int)MelriRa.Infrastructure.Crosscutting.Enum.TipoSituacaoMovimentacao.Finalizada).Descricao });
            Situacoes.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// A DTO that is not a MovimentacaoDto is left untouched. Otherwise the status is looked up
        /// again by the selected code, so its colour and command text come from
        /// SituacoesMovimentacao rather than from the list entry.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as MovimentacaoDto;
            if (HelperObject.IsNull(dtoLocal))
                return;

            var situacao = SituacoesMovimentacao.ObterPorCodigo(Situacoes.ItemSelecionado.Codigo);
            var situacaoDto = new SituacaoMovimentacaoDto
            {
                Descricao = situacao.Descricao,
                Codigo = situacao.Codigo,
                Cor = situacao.Cor,
                DescricaoComando = situacao.DescricaoComando
            };

            // Keeps the existing history and adds to it. A null history becomes a list with one
            // entry, and a history with two entries ends with three.
            var historicos = dtoLocal.Historicos.ToListEmptyWhenNull();
            historicos.Add(new HistoricoDto
            {
                DataHora = DateTime.Now,
                SituacaoMovimentacao = situacaoDto,
                NomeUsuario = DadosSistema.NomeUsuario,
                Observacao = "Alteração manual de status pelo usuário revenda"
            });

            // The same SituacaoMovimentacaoDto instance is used both as the current status and
            // inside the new history entry.
            dtoLocal.Situacao = situacaoDto;
            dtoLocal.Historicos = historicos;

        }
    }
}
