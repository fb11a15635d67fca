/*
 * View model for the right-hand panel that shows the details of a DAV-OS movement and saves its
 * status, priority and attendance. Preencher takes a MovimentacaoDto, fills the object list and
 * the three selection lists (status types, priorities, attendances), and points each list at the
 * movement's current value. F7 runs Gravar, which reads the selected items from those lists, so
 * Preencher must run first. Gravar either sends only a new status through AlterarStatusAsync, or
 * sends the whole edited movement through AtualizarAsync. On success it replaces Movimentacao,
 * sends a status notification, refreshes the left panel and sets focus on the right panel. Active
 * status options are cached in _opcoesStatusDavOs and reloaded when the status register or search
 * views return.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.StatusDavOs;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelDireitoDetalhesOrdemServico : UpdateViewBindableBase, IPainel
    {
        #region Propriedades Publicas

        /// <summary>
        /// Holds the movement's objects. It is cleared and refilled on each Preencher, and
        /// MostrarObjeto is true only when it holds more than one.
        /// </summary>
        public Lista<MovimentacaoObjetoDto> Objetos { get; set; } 
            = new Lista<MovimentacaoObjetoDto>();

        #endregion

        #region Construtores

        public PainelDireitoDetalhesOrdemServico(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            // The command can always run; Gravar makes its own checks.
            F7Command = new DelegateCommand(Gravar, () => true);
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Does nothing unless Movimentacao.Dav is true. The service call runs asynchronously and
        /// its continuation does the follow-up work, while the panel navigates back straight away.
        /// </summary>
        private void Gravar()
        {
            if (!Movimentacao.Dav)
            {
                return;
            }
            // Read before anything changes, because the edit branch overwrites Movimentacao's
            // status. The notification needs the old code to compare with the new one.
            var codigoStatusAnterior = ObterCodigoStatusDavOs(Movimentacao);
            // When fields cannot be edited, only the status is sent, built as a separate DTO.
            // Movimentacao stays untouched until the server replies.
            if (!PodeEditarCampos)
            {
                var status = new StatusDocumentoAuxiliarOrdemServicoDto
                {
                    Observacao = ObservacaoStatus.ToStringEmptyWhenNull(),
                    DataHora = DateTime.Now,
                    TipoStatusDocumentoAuxiliarOrdemServico = new TipoStatusDocumentoAuxiliarOrdemServicoDto
                    {
                        Codigo = TiposStatusDavOs.ItemSelecionado.Codigo
                    },
                    Usuario = DadosSistema.NomeUsuario.ToStringEmptyWhenNull()
                };
                DadosSistema.GetService().Canal((IDocumentoAuxiliarOrdemServicoModuleService x) =>
                    x.AlterarStatusAsync(Movimentacao.Id, status))
                    .ContinueWith(task =>
                    {
                        // On failure the exception is shown and nothing else happens: Movimentacao
                        // keeps its local state, and no notification or panel refresh is done.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }
                        Movimentacao = task.Result;
                        this.RaisePropertyChanged(() => Movimentacao);
                        
                        NotificacaoStatusDavOsWhatsAppService.Notificar(Movimentacao, codigoStatusAnterior);
                        
                        // Passes the updated movement to the left panel so its list reflects the
                        // saved status.
                        _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
                        _seletorDireito
                            .Get<PainelDireitoOrdemServico>()
                            .SetarFocoAdicionarDavOs(true);
                    });
            }
            else
            {
                // Copies the user's selections onto the movement itself, because AtualizarAsync
                // sends the whole DTO.
                Movimentacao.Atendimento = Atendimentos.ItemSelecionado;
                Movimentacao.StatusDocumentoAuxiliarOrdemServico = new StatusDocumentoAuxiliarOrdemServicoDto
                {
                    Observacao = ObservacaoStatus.ToStringEmptyWhenNull(),
                    DataHora = DateTime.Now,
                    TipoStatusDocumentoAuxiliarOrdemServico = new TipoStatusDocumentoAuxiliarOrdemServicoDto
                    {
                        Codigo = TiposStatusDavOs.ItemSelecionado.Codigo
                    },
                    Usuario = DadosSistema.NomeUsuario.ToStringEmptyWhenNull()
                };
                Movimentacao.Prioridade = Prioridades.ItemSelecionado;
                // Kept aside so the local item list can be put back onto the DTO the server
                // returns, discarding whatever items that DTO carries.
                var itens = Movimentacao.Itens;
                DadosSistema.GetService().Canal((IDocumentoAuxiliarOrdemServicoModuleService x) =>
                    x.AtualizarAsync(Movimentacao))
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }
                        Movimentacao = task.Result;
                        Movimentacao.Itens = itens;
                        this.RaisePropertyChanged(() => Movimentacao);
                        
                        NotificacaoStatusDavOsWhatsAppService.Notificar(Movimentacao, codigoStatusAnterior);
                        
                        _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
                        _seletorDireito
                            .Get<PainelDireitoOrdemServico>()
                            .SetarFocoAdicionarDavOs(true);
                    });
            }
            // Runs right after the call starts, not after it completes, so the panel navigates
            // back before the server has answered.
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Returns 0 when the status is the null-object type
        /// StatusDocumentoAuxiliarOrdemServicoDtoNull. Otherwise it returns the code of the status
        /// type.
        /// </summary>
        private static int ObterCodigoStatusDavOs(MovimentacaoDto movimentacaoDto)
        {
            return !((object)movimentacaoDto.StatusDocumentoAuxiliarOrdemServico).IsNot<StatusDocumentoAuxiliarOrdemServicoDtoNull>() ?
                0 :
                movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.TipoStatusDocumentoAuxiliarOrdemServico.Codigo;
        }

        public void Preencher(MovimentacaoDto movimentacaoDto)
        {
            Movimentacao = movimentacaoDto;
            Objetos.Limpar();
            Objetos.Adicionar(Movimentacao.Objetos);
            MostrarObjeto = Objetos.Numero > 1;

            // Active status options are fetched from the service only on the first Preencher of
            // this instance. Later calls reuse them until AtualizarOpcoesStatusDavOs reloads them.
            if (_opcoesStatusDavOs.IsNull())
            {
                _opcoesStatusDavOs = CarregadorStatusDavOs.ObterOpcoesAtivas(DadosSistema.GetService());
            }

            TiposStatusDavOs = new Lista<TipoStatusDocumentoAuxiliarOrdemServico>();
            TiposStatusDavOs.Adicionar(_opcoesStatusDavOs);

            if (movimentacaoDto.StatusDocumentoAuxiliarOrdemServico
                .IsNot<StatusDocumentoAuxiliarOrdemServicoDtoNull>())
            {
                var statusAtual = movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.TipoStatusDocumentoAuxiliarOrdemServico;
                // A current status missing from the active options (for example, one since
                // deactivated) is appended as a StatusDavOsPersonalizado with the same code,
                // description and colour. With options 1 to 5 and current code 7, entry 7 is added
                // and selected.
                if (!TiposStatusDavOs.Existe(x => x.Codigo == statusAtual.Codigo))
                {
                    TiposStatusDavOs.Adicionar(
                        new StatusDavOsPersonalizado(statusAtual.Codigo, statusAtual.Descricao, statusAtual.Cor));
                }
                TiposStatusDavOs.Posicionar(x => x.Codigo == statusAtual.Codigo);
            }
            else
            {
                TiposStatusDavOs.PosicionarNoPrimeiro();
            }

            // Both command properties build a new object on each read. Raising the change makes
            // the view fetch fresh ones that reflect current permissions.
            this.RaisePropertyChanged(() => AdicionarStatusDavOsCommand);
            this.RaisePropertyChanged(() => PesquisarStatusDavOsCommand);

            Prioridades = new Lista<CodigoDescricaoDto>();
            var dadosPrioridades = PrioridadesProjection.CodigoDescricaoProjection
                .ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.Prioridades.Prioridades.Dados);
            Prioridades.Adicionar(dadosPrioridades);
            // A code of 0 or less means no priority is set, so the first item is selected instead.
            if (movimentacaoDto.Prioridade.Codigo > 0)
            {
                Prioridades.Posicionar(x => x.Codigo == movimentacaoDto.Prioridade.Codigo);
            }
            else
            {
                Prioridades.PosicionarNoPrimeiro();
            }

            var dadosAtendimentos = AtendimentosProjection.CodigoDescricaoProjection
                .ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.Atendimentos.Atendimentos.Dados);
            Atendimentos = new Lista<CodigoDescricaoDto>();
            Atendimentos.Adicionar(dadosAtendimentos);
            // Same rule as priority: a positive code selects the matching attendance, otherwise
            // the first one.
            if (movimentacaoDto.Atendimento.Codigo > 0)
            {
                Atendimentos.Posicionar(x => x.Codigo == movimentacaoDto.Atendimento.Codigo);
            }
            else
            {
                Atendimentos.PosicionarNoPrimeiro();
            }

            // Prefills the note with the current status's note. Gravar sends it along with
            // whichever status is then selected.
            ObservacaoStatus = movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.Observacao;
        }

        #endregion

        #region Propriedades de Apresentacao

        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value); }
        }

        public bool MostrarObjeto
        {
            get { return GetProperty(() => MostrarObjeto); }
            set { SetProperty(() => MostrarObjeto, value); }
        }

        public Lista<CodigoDescricaoDto> Prioridades
        {
            get { return GetProperty(() => Prioridades); }
            set { SetProperty(() => Prioridades, value); }
        }

        public Lista<CodigoDescricaoDto> Atendimentos
        {
            get { return GetProperty(() => Atendimentos); }
            set { SetProperty(() => Atendimentos, value); }
        }

        public Lista<TipoStatusDocumentoAuxiliarOrdemServico> TiposStatusDavOs
        {
            get { return GetProperty(() => TiposStatusDavOs); }
            set { SetProperty(() => TiposStatusDavOs, value); }
        }

        /// <summary>
        /// Opens the status registration form with a new empty view model. It is enabled by the add
        /// permission for OrdemServico, and AtualizarOpcoesStatusDavOs receives the result.
        /// </summary>
        public ISelecaoCommandParameter AdicionarStatusDavOsCommand =>
            new SelecaoCommandParameter<StatusDavOsCadastroDto>("StatusDavOsCadastroFichaView",
                AtualizarOpcoesStatusDavOs,
                PermissoesStatusDavOs.Para<OrdemServico>().PodeAdicionar)
                .AdicionarParametro("StatusDavOsCadastroViewModel", 
                    new StatusDavOsCadastroViewModel(new StatusDavOsCadastroDto()));

        /// <summary>
        /// Opens the status list view, always enabled, and passes the OrdemServico status
        /// permissions on to it.
        /// </summary>
        public ISelecaoCommandParameter PesquisarStatusDavOsCommand =>
            new SelecaoCommandParameter<StatusDavOsCadastroDto>("StatusDavOsCadastroListaView",
                AtualizarOpcoesStatusDavOs, true)
                .AdicionarParametro("PermissoesStatusDavOs", PermissoesStatusDavOs.Para<OrdemServico>());

        /// <summary>
        /// Returns early if Preencher has not yet created the list. The code to select is that of
        /// the returned status if it exists and is active. Otherwise it is the current selection's
        /// code, or 0. Unlike Preencher, this does not re-add an inactive current status. So if the
        /// chosen code is no longer among the active options, the first item is selected: with
        /// current selection 7 (inactive) and a returned inactive status, code 7 is not found and
        /// the first item is chosen.
        /// </summary>
        private void AtualizarOpcoesStatusDavOs(StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            if (TiposStatusDavOs.IsNull())
            {
                return;
            }
            var codigoSelecionado = statusDavOsCadastroDto.IsNotNull() && statusDavOsCadastroDto.Ativo
                ? statusDavOsCadastroDto.Codigo
                : TiposStatusDavOs.ItemSelecionado?.Codigo ?? 0;

            // Reloads from the service each time, so statuses added or changed in the opened view
            // appear.
            _opcoesStatusDavOs = CarregadorStatusDavOs.ObterOpcoesAtivas(DadosSistema.GetService());

            TiposStatusDavOs.Limpar();
            TiposStatusDavOs.Adicionar(_opcoesStatusDavOs);

            if (TiposStatusDavOs.Existe(x => x.Codigo == codigoSelecionado))
            {
                TiposStatusDavOs.Posicionar(x => x.Codigo == codigoSelecionado);
                return;
            }
            TiposStatusDavOs.PosicionarNoPrimeiro();
        }

        public string ObservacaoStatus
        {
            get { return GetProperty(() => ObservacaoStatus); }
            set { SetProperty(() => ObservacaoStatus, value); }
        }

        /// <summary>
        /// Requires the ManterDavOs permission for OrdemServico, a loaded movement, and a Situacao
        /// code of 1 or 3. When false, Gravar sends only the status change.
        /// </summary>
        public bool PodeEditarCampos => 
            DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>()
            && Movimentacao != null 
            && (Movimentacao.Situacao.Codigo == 1 
            || Movimentacao.Situacao.Codigo == 3);

        #endregion

        #region Campos Privados

        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Cache of active status options, shared by Preencher and AtualizarOpcoesStatusDavOs.
        /// </summary>
        private IReadOnlyCollection<TipoStatusDocumentoAuxiliarOrdemServico> _opcoesStatusDavOs;

        #endregion

        #region Implementacoes IPainel

        public string TituloToText => "Detalhes do DAV-OS";
        /// <summary>
        /// Closing navigates back the same way Gravar does after saving.
        /// </summary>
        public void FecharMethod() => _seletorDireito.Voltar();
        public void Load() {}
        public void UnLoad() {}
        public bool PodeVoltar() => true;

        #endregion

        #region Confirmar

        /// <summary>
        /// Bound to F7; set once in the constructor to run Gravar.
        /// </summary>
        public ICommand F7Command { get; }

        #endregion
    }
}
