using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.LocaisEstoque;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Specifications.RepositoryById;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Projections.CadastrosProjection.LocaisEstoque;
using MelriRa.Application.Core.Projections.CadastrosProjection.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SubGrupos;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.Embalagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.MedicamentoAnvisa;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.Medicamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fabricantes.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fabricantes;
using MelriRa.Application.Core.Projections.CadastrosProjection.Fabricantes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Specifications.RepositoryIMendes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PrincipiosAtivos.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.ConfiguracaoTributacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PrincipiosAtivos.Specifications.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PrincipiosAtivos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Repository;
using MelriRa.Application.Main.Dto.Cadastros.CFOP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CFOP.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CFOP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Specifications.RepositoryIdCorrelacaoFabrica;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CEST.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CEST;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CodigoIBPT.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CodigoIBPT;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Specifications.RepositoryByEanAndProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NCM.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NCM;
using MelriRa.Domain.Main.Aggregates.VendasAgg.OrcamentosVenda;
using MelriRa.Domain.Main.Aggregates.VendasAgg.OrcamentosVenda.Specifications;
using MelriRa.Domain.Main.Aggregates.VendasAgg.OrcamentosVenda.Repository;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CEST.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.LocaisEstoque.Specification.Repository;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesItens;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesItens;
using NClone;
using MelriRa.Infrastructure.Crosscutting.BancoDados;
using DevExpress.XtraPrinting;
using MelriRa.Domain.Main.Aggregates.EstoqueAgg.EstoquePendenteAgg.Repositories.Pendentes;
using MelriRa.Domain.Main.Aggregates.EstoqueAgg.Ruptura.Repositories;
using MelriRa.Domain.Main.Aggregates.VendasAgg.OrcamentosVenda.Services;
using MelriRa.Domain.Main.Aggregates.TransmitenciaAgg;
using MoreLinq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.LocaisEstoque.Specification;
using MelriRa.Infrastructure.Crosscutting.Farmacia;
using MelriRa.Infrastructure.Crosscutting.Concentrador.IMendes;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
    }
}
