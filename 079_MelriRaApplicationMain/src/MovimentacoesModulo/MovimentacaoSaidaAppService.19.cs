using MelriRa.Application.Core.Contracts.CacheModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagemModulo;
using MelriRa.Application.Main.Dto.Cadastros.ComplementarIcms;
using MelriRa.Application.Main.Dto.Cadastros.ComplementarIpi;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Produtos.Variacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Produtor;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ComplementarIcms;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ComplementarIcms.Partilha;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ComplementarIpi;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Identifiers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Restricoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Tipos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Variacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos.NfsCidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos.NfsLeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Partilha;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Restricoes.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Destinos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Orcamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.ProdutorAgg.FinanciardoresAgg.Financiamento;
using MelriRa.Domain.Main.Aggregates.ProdutorAgg.FinanciardoresAgg.Financiamento.Itens;
using MelriRa.Domain.Main.Aggregates.ProdutorAgg.FinanciardoresAgg.Financiamento.Itens.Caracterizacao;
using MelriRa.Domain.Main.Aggregates.ServicosAgg.Assinaturas;
using MelriRa.Domain.Main.Aggregates.ServicosAgg.Assinaturas.Itens;
using MelriRa.Domain.Main.Aggregates.VendasAgg.Movimentacoes.Itens.Assinaturas;
using MelriRa.Distributed.Wcf.Core.Messages.IdentityAgg;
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
