/*
 * Specialises DocumentoAuxiliarVendaViewModel for this movement. It tags DTOs passed in with
 * TipoMovimentacao.DocumentoAuxiliarVenda and gives unnumbered records the configured default
 * term. It also supplies the form type, update view name, module and permission numbers, edit rule
 * and product validation the base relies on.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Parametros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Resources;
using System;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav
{
    public class DavViewModel : DocumentoAuxiliarVendaViewModel
    {
        public DavViewModel()
        {

        }
        public DavViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            // Only this constructor sets the type; the parameterless one leaves Dto as the base
            // built it.
            this.Dto.Tipo = TipoMovimentacao.DocumentoAuxiliarVenda;
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // A zero Numero marks a record not yet numbered. Only then is DiasPrazo overwritten
            // with the configured default; numbered records keep what the base projection set.
            if (this.MovimentacaoDto.Numero == 0)
            {
                DiasPrazo = ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs.Valor;
            }
        }

        public override String FichaAtualizar
        {
            get { return "DavFichaAtualizarView"; }
        }

        public override int Modulo
        {
            get { return 42; }
        }

        public override int DireitoManter
        {
            get { return 9; }
        }

        /// <summary>
        /// Editing is allowed only while Situacao is Aguardando.
        /// </summary>
        public override bool PodeEditar
        {
            get { return this.Situacao.Is<Aguardando>(); }
        }

        public override Type ObterTipoFormulario()
        {
            return typeof(DavFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(DavViewModel);
        }

        /// <summary>
        /// Every record of this type is flagged as calculated by the system.
        /// </summary>
        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            this.CalculadoPeloSistema = true;
        }

        public override String ToTituloFicha()
        {
            return HelperEnum.RetornarDescricao(TipoMovimentacao.DocumentoAuxiliarVenda);
        }

        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa, bool validarVendavel = true)
        {
            // A selected item passes only if its Produto satisfies IsExactlyObject<ProdutoDto>, it
            // is Vendavel, and its Tipo is not NcmVeiculos. Otherwise Messages.CadastroTipoProduto
            // is shown, centred.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x =>
                                                                   x.ProdutoServico.Produto.IsExactlyObject<ProdutoDto>() &&
                                                                   x.Vendavel && x.ProdutoServico.Tipo != TipoProdutoServico.NcmVeiculos,
                                                                   Messages.CadastroTipoProduto, HorizontalAlignment.Center);
        }
    }
}
