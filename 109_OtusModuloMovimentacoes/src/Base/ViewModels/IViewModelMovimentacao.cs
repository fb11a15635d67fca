using System;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.ItensMovimentacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Contract that movement view models expose to the shared screens: the module, the access
    /// right and the update form names, the current DTO and status, and whether editing is allowed.
    /// It also names the form and principal view model types as Type values, for the caller to
    /// create, and validates a product or service searched for by text.
    /// </summary>
    public interface IViewModelMovimentacao : IViewModelBase
    {
        #region "PROPRIEDADES"

        string FichaAtualizar { get; }

        int Modulo { get; }

        int DireitoManter { get; }

        MovimentacaoDto MovimentacaoDto { get; }

        SituacaoMovimentacao Situacao { get; }

        bool PodeEditar { get; }

        #endregion

        #region "MÉTODOS"

        Type ObterTipoFormulario();

        Type ObterTipoViewModelPrincipal();

        /// <summary>
        /// validarVendavel is true by default, so callers that leave it out ask for the sellable
        /// check as well.
        /// </summary>
        ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa,
                                                                                      bool validarVendavel = true);

        #endregion
    }

}
