using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        #region [ Movimentacoes Saida ]

        #region Queries Filtros
        #endregion

        #region Commands Filtros

        #endregion

        #region Destino Saida

        #endregion

        #region Importação Descrição

        #endregion

        #region Importação Itens
        #endregion


        #region Pacote
        #endregion

        #region Assinatura
        #endregion

        #region Atualizar

        #endregion

        #endregion
    }
}
