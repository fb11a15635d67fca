/*
 * View model for a DavOs outgoing movement document, adding a technician, a reception date, an
 * attendance type, a status with observation and a DavOs type on top of the base auxiliary sales
 * document. ProjectedAsViewModel fills the option lists from the movement DTO and from static
 * data, and positions each selection before calling the base projection. AtualizarDto writes those
 * selections back into a MovimentacaoDto before the base does its part. Technician changes pass
 * through a permission check, and choosing a technician can copy it onto service items. The status
 * list is rebuilt whenever the status add and search screens report back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using global::Otus.Infraestrutura.Commands;
using global::Otus.Infraestrutura.Models;
using global::Otus.Infraestrutura.ViewModels.StatusDavOs;
using global::Otus.Modulo.Movimentacoes.Base.ViewModels;
using global::Otus.Modulo.Movimentacoes.Resources;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsViewModel : DocumentoAuxiliarVendaViewModel
    {
        public DavOsViewModel()
        {
        }

        /// <summary>
        /// Marks the DTO as a DavOs movement and wires RemoverTecnicoCommand with
        /// PodeRemoverTecnico as its can-execute test. The parameterless constructor does neither,
        /// so RemoverTecnicoCommand stays null there.
        /// </summary>
        public DavOsViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            Dto.Tipo = TipoMovimentacao.DavOs;
            RemoverTecnicoCommand = new DelegateCommand(RemoverTecnico, PodeRemoverTecnico);
        }

        #region [ Propriedades ]

        public Lista<CodigoDescricaoDto> Atendimentos
        {
            get { return GetProperty(() => Atendimentos); }
            set { SetProperty(() => Atendimentos, value); }
        }

        public DateTime DataRecebimento
        {
            get { return GetProperty(() => DataRecebimento); }
            set { SetProperty(() => DataRecebimento, value); }
        }

        public PessoaDto Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            set { SetProperty(() => Tecnico, value, AoAlterarTecnico); }
        }

        /// <summary>
        /// Keeps the movement DTO and the displayed name in step with Tecnico. Tecnico.Nome is read
        /// without a null check, so "no technician" must be a PessoaDtoNull instance, as
        /// RemoverTecnico assigns, not null.
        /// </summary>
        private void AoAlterarTecnico()
        {
            MovimentacaoDto.TecnicoResponsavel = Tecnico;
            NomeTecnico = Tecnico.Nome;
        }

        public string NomeTecnico
        {
            get { return GetProperty(() => NomeTecnico); }
            set { SetProperty(() => NomeTecnico, value, RemoverTecnicoQuandoNomeApagado); }
        }

        /// <summary>
        /// Acts only when the name text is cleared while a technician is set. RemoverTecnico may
        /// refuse for lack of permission and leave Tecnico unchanged, so the name is then written
        /// back. When removal succeeds, the new PessoaDtoNull re-enters this method through
        /// AoAlterarTecnico and stops at the second check.
        /// </summary>
        private void RemoverTecnicoQuandoNomeApagado()
        {
            if (!HelperString.IsNullOrEmpty(NomeTecnico) || HelperObject.Is<PessoaDtoNull>(Tecnico))
            {
                return;
            }

            RemoverTecnico();

            if (HelperObject.Is<PessoaDtoNull>(Tecnico))
            {
                return;
            }

            NomeTecnico = Tecnico.Nome;
            // The change is raised again after 50 ms so the restored name reaches the view outside
            // the setter call that is still running.
            DormirAsync(50, x =>
            {
                RaisePropertyChanged(() => NomeTecnico);
            });
        }

        /// <summary>
        /// Each get builds a new command; the argument is the navigation command the search uses to
        /// open its screen.
        /// </summary>
        public ICommand PesquisarTecnicoCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarTecnico); }
        }

        /// <summary>
        /// Searches with the typed name, limited to the technician registration type and checked by
        /// ValidacaoTecnico. The current technician's id is passed as the prefilled search, and the
        /// result arrives through CallbackSetTecnico.
        /// </summary>
        private async void PesquisarTecnico(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(
                NomeTecnico,
                TipoPessoaCadastro.Tecnico,
                CallbackSetTecnico,
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoTecnico,
                idPesquisaPreenchida: Tecnico?.Id);
        }

        public Lista<TipoStatusDocumentoAuxiliarOrdemServico> TiposStatusDavOs
        {
            get { return GetProperty(() => TiposStatusDavOs); }
            set { SetProperty(() => TiposStatusDavOs, value); }
        }

        /// <summary>
        /// Built on every get. It opens the status registration form with a new empty view model
        /// and calls AtualizarOpcoesStatusDavOs with the saved entry. Adding is allowed only when
        /// the permission set grants it.
        /// </summary>
        public ISelecaoCommandParameter AdicionarStatusDavOsCommand
        {
            get
            {
                var parameter =
                    new SelecaoCommandParameter<StatusDavOsCadastroDto>(
                        "StatusDavOsCadastroFichaView",
                        AtualizarOpcoesStatusDavOs,
                        PermissoesStatusDavOs.Para<MovimentacaoSaida>().PodeAdicionar);
                parameter.AdicionarParametro(
                    "StatusDavOsCadastroViewModel",
                    new StatusDavOsCadastroViewModel(new StatusDavOsCadastroDto()));
                return parameter;
            }
        }

        /// <summary>
        /// Same refresh callback as the add command, but opening the list view is always allowed
        /// and the permission set travels as a parameter.
        /// </summary>
        public ISelecaoCommandParameter PesquisarStatusDavOsCommand
        {
            get
            {
                var parameter =
                    new SelecaoCommandParameter<StatusDavOsCadastroDto>(
                        "StatusDavOsCadastroListaView",
                        AtualizarOpcoesStatusDavOs,
                        true);
                parameter.AdicionarParametro("PermissoesStatusDavOs", PermissoesStatusDavOs.Para<MovimentacaoSaida>());
                return parameter;
            }
        }

        /// <summary>
        /// Reloads the status options and tries to keep a selection. For example, if the selection
        /// is code 3 and the callback brings an active entry with code 5, the list is reloaded and
        /// positioned on 5 if present. A null or inactive entry keeps 3, and no selection becomes
        /// 0; a code that no longer exists falls back to the first option. After the reload the
        /// list holds only what ObterOpcoesAtivas returns.
        /// </summary>
        private void AtualizarOpcoesStatusDavOs(StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            // The list exists only after ProjectedAsViewModel has run, so earlier callbacks are
            // ignored.
            if (HelperObject.IsNull(TiposStatusDavOs))
            {
                return;
            }

            int codigoSelecionado;
            if (HelperObject.IsNotNull(statusDavOsCadastroDto) && statusDavOsCadastroDto.Ativo)
            {
                codigoSelecionado = statusDavOsCadastroDto.Codigo;
            }
            else
            {
                codigoSelecionado = TiposStatusDavOs.ItemSelecionado?.Codigo ?? 0;
            }

            TiposStatusDavOs.Limpar();
            TiposStatusDavOs.Adicionar(CarregadorStatusDavOs.ObterOpcoesAtivas(DadosSistema.GetService()));
            if (TiposStatusDavOs.Existe(x => x.Codigo == codigoSelecionado))
            {
                TiposStatusDavOs.Posicionar(x => x.Codigo == codigoSelecionado);
            }
            else
            {
                TiposStatusDavOs.PosicionarNoPrimeiro();
            }
        }

        /// <summary>
        /// Options carried on the movement DTO take priority and become StatusDavOsPersonalizado
        /// entries. A null or empty collection falls back to the fixed
        /// StatusDocumentosAuxiliaresOrdensServicos data.
        /// </summary>
        private IReadOnlyCollection<TipoStatusDocumentoAuxiliarOrdemServico> ObterOpcoesStatusDavOs()
        {
            var statusDavOs = MovimentacaoDto.OpcoesStatusDavOs.ToListEmptyWhenNull();
            if (statusDavOs.Any())
            {
                var opcoes = statusDavOs
                    .Select(x =>
                        new StatusDavOsPersonalizado(x.Codigo, x.Descricao, x.Cor) as TipoStatusDocumentoAuxiliarOrdemServico)
                    .ToList();

                return opcoes;
            }

            return StatusDocumentosAuxiliaresOrdensServicos.Dados;
        }

        public string ObservacaoStatus
        {
            get { return GetProperty(() => ObservacaoStatus); }
            set { SetProperty(() => ObservacaoStatus, value); }
        }

        public ISelecaoCommandParameter TecnicoCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    CallbackSetTecnico,
                    ValidacaoTecnico);
            }
        }

        /// <summary>
        /// A person passes only when Fisica.Tecnico is exactly a TecnicoDto, so a null-object
        /// subtype fails with the technician-registration message. Fisica is dereferenced without a
        /// check.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoTecnico
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => HelperObject.IsExactlyObject<TecnicoDto>(pessoaDto.Fisica.Tecnico),
                    Messages.CadastroTipoTecnico,
                    tipoPessoaCadastro: TipoPessoaCadastro.Tecnico);
            }
        }

        public ICommand RemoverTecnicoCommand { get; set; }

        /// <summary>
        /// A real technician, whose type is exactly PessoaDto, is removed only if the permission
        /// lookup returns non-null; otherwise nothing changes. Any other value, such as
        /// PessoaDtoNull, is replaced without a check.
        /// </summary>
        private void RemoverTecnico()
        {
            if (HelperObject.IsExactlyObject<PessoaDto>(Tecnico)
                && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Tecnico = new PessoaDtoNull();
        }

        private bool PodeRemoverTecnico()
        {
            // Disables the remove command while no technician is set.
            return !HelperObject.Is<PessoaDtoNull>(Tecnico);
        }

        #endregion [ Propriedades ]

        #region [ Métodos ]

        /// <summary>
        /// Moves the forecast to the reception date plus DiasPrazo while keeping the forecast's own
        /// time of day. Example: reception on day 10, DiasPrazo 5, forecast previously at 18:30
        /// gives day 15 at 18:30.
        /// </summary>
        protected override void CalcularDataHoraPrevisao()
        {
            var dataPrevisao = DataRecebimento.AddDays(DiasPrazo);
            DataHoraPrevisao = new DateTime(dataPrevisao.Year, dataPrevisao.Month, dataPrevisao.Day, DataHoraPrevisao.Hour, DataHoraPrevisao.Minute, DataHoraPrevisao.Second);
        }

        protected override void CalcularDiasPrazo()
        {
            // Counts whole calendar days and ignores times. Example: reception day 10 at 23:00 and
            // forecast day 12 at 08:00 give 2; an earlier forecast gives a negative count.
            DiasPrazo = (DataHoraPrevisao.Date - DataRecebimento.Date).Days;
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            CalculadoPeloSistema = true;
        }

        private void CallbackSetTecnico(PessoaDto dto)
        {
            // Switching from a real technician to a different id needs the same permission as
            // removal. The same id, or no current technician, skips the check.
            if (HelperObject.IsExactlyObject<PessoaDto>(Tecnico)
                && Tecnico.Id != dto.Id
                && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            // Assigning here runs AoAlterarTecnico, so the DTO and name update even when there are
            // no items or the question below is declined.
            Tecnico = dto;
            if (!MovimentacaoDto.Itens.Any())
            {
                return;
            }

            var confirmou =
                DialogoFactory.MostrarDialogoSimNao("Deseja atribuir o técnico selecionado para os serviços que não possuem técnico?");

            if (confirmou != MessageBoxResult.Yes)
            {
                return;
            }

            // Only service-type items pass this filter, and nothing changes unless the user
            // answered yes.
            var itens = MovimentacaoDto
                .Itens
                .Where(item =>
                    HelperObject.Is<PessoaDtoNull>(item.VendedorResponsavel)
                    && item.ProdutoServico.Tipo == TipoProdutoServico.Servico);
            foreach (var item in itens)
            {
                item.TecnicoResponsavel = Tecnico;
                // A commission already set is kept. A zero commission takes the technician's
                // percentage, or stays zero when the technician has no Tecnico record.
                if (item.PercentualComissao == decimal.Zero)
                {
                    item.PercentualComissao = item.TecnicoResponsavel.Fisica.Tecnico?.PercentualComissao
                        ?? decimal.Zero;
                }
            }
        }

        public Lista<CodigoDescricaoDto> TiposDavOs
        {
            get { return GetProperty(() => TiposDavOs); }
            set { SetProperty(() => TiposDavOs, value); }
        }

        /// <summary>
        /// Order matters: the lists and the technician are set before base.ProjectedAsViewModel,
        /// and the default deadline is applied after it so base cannot overwrite it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            TiposStatusDavOs = new Lista<TipoStatusDocumentoAuxiliarOrdemServico>();
            TiposStatusDavOs.Adicionar(ObterOpcoesStatusDavOs());
            if (HelperObject.IsNot<StatusDocumentoAuxiliarOrdemServicoDtoNull>(Dto.StatusDocumentoAuxiliarOrdemServico))
            {
                var statusAtual = Dto.StatusDocumentoAuxiliarOrdemServico.TipoStatusDocumentoAuxiliarOrdemServico;

                // A status saved on the document but missing from the current options is appended
                // so it can still be shown and selected.
                if (!TiposStatusDavOs.Existe(x =>
                    x.Codigo == statusAtual.Codigo))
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

            // These commands build new parameters on each get, so raising them makes bindings
            // fetch parameters that match the new status data.
            RaisePropertyChanged(() => AdicionarStatusDavOsCommand);
            RaisePropertyChanged(() => PesquisarStatusDavOsCommand);
            ObservacaoStatus = Dto.StatusDocumentoAuxiliarOrdemServico.Observacao;

            var codigoDescricao = AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(
                global::MelriRa.Infrastructure.Crosscutting.Model.Atendimentos.Atendimentos.Dados);
            Atendimentos = new Lista<CodigoDescricaoDto>();
            Atendimentos.Adicionar(codigoDescricao);
            if (MovimentacaoDto.Atendimento.Codigo > 0)
            {
                Atendimentos.Posicionar(x => x.Codigo == MovimentacaoDto.Atendimento.Codigo);
            }
            else
            {
                Atendimentos.PosicionarNoPrimeiro();
            }

            // DateTime.MinValue marks a reception date never set, which is replaced by the current
            // time.
            DataRecebimento = MovimentacaoDto.DataHoraRecebimento == DateTime.MinValue
                ? DateTime.Now : MovimentacaoDto.DataHoraRecebimento;

            Tecnico = MovimentacaoDto.TecnicoResponsavel;

            TiposDavOs = new Lista<CodigoDescricaoDto>();
            TiposDavOs.Adicionar(
                AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(
                    global::MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs.TiposDavOs.Dados));
            if (Dto.TipoDavOs.Codigo > 0)
            {
                TiposDavOs.Posicionar(x => x.Codigo == Dto.TipoDavOs.Codigo);
            }
            else
            {
                TiposDavOs.PosicionarNoPrimeiro();
            }

            base.ProjectedAsViewModel();

            // A zero number marks an unsaved document, which takes the configured default deadline
            // in days.
            if (MovimentacaoDto.Numero == default(int))
            {
                DiasPrazo = DadosSistema.ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs.Valor;
            }
        }

        /// <summary>
        /// Ignores anything that is not a MovimentacaoDto, and then the base update is skipped too.
        /// TiposStatusDavOs must have a selection, since its Codigo is read without a check.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            if (HelperObject.IsNull(movimentacaoDto))
            {
                return;
            }

            movimentacaoDto.Atendimento = Atendimentos.ItemSelecionado;
            movimentacaoDto.DataHoraRecebimento = DataRecebimento;
            movimentacaoDto.TecnicoResponsavel = Tecnico;

            // A new status entry is built on every save, stamped with the current time and user
            // and carrying only the selected status code.
            movimentacaoDto.StatusDocumentoAuxiliarOrdemServico =
                new StatusDocumentoAuxiliarOrdemServicoDto
                {
                    Observacao = ObservacaoStatus.ToStringEmptyWhenNull(),
                    DataHora = DateTime.Now,
                    TipoStatusDocumentoAuxiliarOrdemServico = new TipoStatusDocumentoAuxiliarOrdemServicoDto
                    {
                        Codigo = TiposStatusDavOs.ItemSelecionado.Codigo
                    },
                    Usuario = DadosSistema.NomeUsuario.ToStringEmptyWhenNull()
                };

            movimentacaoDto.TipoDavOs = TiposDavOs.ItemSelecionado;

            // The local reference points to the same object as dto, so changes made by the base
            // land in it. Reassigning the reference inside base would not reach the caller's
            // variable.
            base.AtualizarDto(ref movimentacaoDto);
        }

        public override string FichaAtualizar
        {
            get { return "DavOsFichaAtualizarView"; }
        }

        public override int Modulo
        {
            get { return 42; }
        }

        public override int DireitoManter
        {
            get { return 12; }
        }

        public override bool PodeEditar
        {
            // Editing is allowed only while the document's situation is Aguardando.
            get { return HelperObject.Is<Aguardando>(Situacao); }
        }

        public override Type ObterTipoFormulario()
        {
            return typeof(DavOsFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(DavOsViewModel);
        }

        public override string ToTituloFicha()
        {
            return HelperEnum.RetornarDescricao(TipoMovimentacao.DavOs);
        }

        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(
            string informacaoPesquisa, 
            bool validarVendavel = true)
        {
            // An exact id match with the search text is accepted as is. Otherwise the item must be
            // sellable and either a product whose type is not Combustivel or a service.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(
                x =>
                    x.ProdutoServico.Id.Equals(informacaoPesquisa)
                    || (x.Vendavel
                        && (HelperObject.IsExactlyObject<ProdutoDto>(x.ProdutoServico.Produto)
                            && x.ProdutoServico.Tipo != TipoProdutoServico.Combustivel
                            || HelperObject.IsExactlyObject<ServicoDto>(x.ProdutoServico.Servico))),
                Messages.CadastroTipoProdutoServico);
        }

        #endregion [ Métodos ]
    }
}
