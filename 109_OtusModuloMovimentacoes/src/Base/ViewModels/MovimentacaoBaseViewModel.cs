/*
 * Base view model for a stock movement form. ProjectedAsViewModel copies the emission date, status
 * and status options from the DTO into bindable properties, then calls the subclass hook for the
 * calculated-by-system flag; AtualizarDto writes the date and that flag back. Subclasses supply
 * titles, module, rights, editability and form types. When the price table changes, a subclass
 * calls VerificarRecalcularComNovaTabelaPreco, which asks the user and raises
 * AlterouTabelaPrecoCalcularItensEvent so listeners can reprice the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Lancamentos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TabelasPrecos;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Resources;
using Validation = MelriRa.Infrastructure.Crosscutting.Mvvm.Validation;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class MovimentacaoBaseViewModel :
        ViewModelAtivoBase<MovimentacaoBaseDto>,
        IViewModelMovimentacao
    {
        #region Propriedades

        public DateTime DataHoraEmissao
        {
            get { return GetProperty(() => DataHoraEmissao); }
            set { SetProperty(() => DataHoraEmissao, value); }
        }

        /// <summary>
        ///     Bloqueia ou Libera a alteração de <see cref="DataHoraEmissao" />.
        ///     Verifica se o Direito <see cref="PermitirAlterarDataHoraEmissao" /> está permitido para o módulo
        ///     <see cref="MovimentacaoSaida" />.
        /// </summary>
        public bool DataHoraEmissaoIsEnabled
        {
            get { return DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirAlterarDataHoraEmissao>(); }
        }

        public MovimentacaoDto MovimentacaoDto
        {
            // Typed view of Dto. When the cast and conversion yield null, a new
            // MovimentacaoDtoNull is returned, so callers such as
            // VerificarRecalcularComNovaTabelaPreco get an object instead of null.
            get { return (Dto as MovimentacaoDto).To<MovimentacaoDto>() ?? new MovimentacaoDtoNull(); }
        }

        public SituacaoMovimentacao Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public bool CalculadoPeloSistema
        {
            get { return GetProperty(() => CalculadoPeloSistema); }
            set
            {
                // Writes the DTO before raising the property change, so the flag is already in the
                // DTO before AtualizarDto runs.
                MovimentacaoDto.CalculadoPeloSistema = value;
                SetProperty(() => CalculadoPeloSistema, value);
            }
        }

        public IEnumerable<SituacaoMovimentacaoDto> OpcoesSituacao
        {
            get { return GetProperty(() => OpcoesSituacao); }
            set { SetProperty(() => OpcoesSituacao, value); }
        }

        #endregion

        #region Métodos

        protected MovimentacaoBaseViewModel()
        {
        }

        protected MovimentacaoBaseViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Called last in ProjectedAsViewModel, after date, status and options are set, so an
        /// implementation can rely on them.
        /// </summary>
        protected abstract void CalculadoPeloSistemaProjectedAsViewModel();

        protected void VerificarRecalcularComNovaTabelaPreco(TabelaPrecoDto tabelaPrecoDto)
        {
            // Nothing is recalculated when the movement has no items or when CalculadoPeloSistema
            // is off.
            if (!MovimentacaoDto.Itens.Any() || !CalculadoPeloSistema) return;
                // Any answer other than No raises the event, not only Yes. Listeners receive the
                // new table and do the repricing themselves.
                if (DialogoFactory.MostrarDialogoSimNao(
                    "Deseja recalcular os preços dos itens da movimentação?",
                    funcaoPesquisar: false) != MessageBoxResult.No)
                    OnAlterouTabelaPrecoCalcularItensEvent(tabelaPrecoDto);
        }

        private void OnAlterouTabelaPrecoCalcularItensEvent(TabelaPrecoDto e)
        {
            AlterouTabelaPrecoCalcularItensEvent?.Invoke(this, e);
        }

        #endregion

        #region Eventos

        public event EventHandler<TabelaPrecoDto> AlterouTabelaPrecoCalcularItensEvent;

        #endregion

        #region Interface

        public abstract string ToTituloFicha();

        public abstract string FichaAtualizar { get; }

        public abstract int Modulo { get; }

        public abstract int DireitoManter { get; }

        public abstract bool PodeEditar { get; }

        public abstract Type ObterTipoFormulario();

        public abstract Type ObterTipoViewModelPrincipal();

        public string ToTituloLista()
        {
            return "Movimentações";
        }

        /// <summary>
        /// The base rule only rejects the ProdutoServicoEmpresaDtoNull product and shows the
        /// product type message centered. Both parameters are ignored here, so overrides are the
        /// place to use them.
        /// </summary>
        public virtual ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(
            string informacaoPesquisa, bool validarVendavel = true)
        {
            return new ValidateParameter<ProdutoServicoEmpresaDto>(
                x => x.IsNot<ProdutoServicoEmpresaDtoNull>(),
                Messages.CadastroTipoProdutoServico, HorizontalAlignment.Center);
        }

        public override void ProjectedAsViewModel()
        {
            // An unset date, DateTime.MinValue, becomes the current time, so a new movement opens
            // with now as its emission date.
            DataHoraEmissao = Dto.DataHoraEmissao.Equals(DateTime.MinValue)
                ? DateTime.Now
                : Dto.DataHoraEmissao;
            // The status is resolved again from its code to a SituacoesMovimentacao value rather
            // than taken from the DTO object.
            Situacao = SituacoesMovimentacao.ObterPorCodigo(Dto.Situacao.Codigo);
            OpcoesSituacao = Dto.OpcoesSituacao;
            CalculadoPeloSistemaProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only MovimentacaoDto instances are updated. For any other T the method returns
            // without calling the base update.
            var movimentacaoDto = dto as MovimentacaoDto;
            if (movimentacaoDto.IsNull())
                return;
            movimentacaoDto.DataHoraEmissao = DataHoraEmissao;
            movimentacaoDto.CalculadoPeloSistema = CalculadoPeloSistema;
            base.AtualizarDto(ref movimentacaoDto);
        }

        #endregion
    }
}
