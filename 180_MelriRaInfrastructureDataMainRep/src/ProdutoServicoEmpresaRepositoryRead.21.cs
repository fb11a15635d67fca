using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories;

public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
{
    #region Query

    /// <summary>
    ///     Monta o resumo com os dados principais do produto/serviço da empresa, com formatação de resultado para exibição
    /// </summary>
    private static ProdutoServicoResumoDto CriarProdutoServicoResumo(ProdutoServicoEmpresa produtoServicoEmpresa,
        ProdutoServico produtoServico, Preco preco, dynamic saldoEstoque, SubGrupo subGrupo,
        TributacaoEstadual tributacaoEstadual, TributacaoIbsCbs tributacaoIbsCbs,
        TributacaoFederal tributacaoFederal, TributacaoMunicipal tributacaoMunicipal,
        IEnumerable<Grupo> collectionGrupos, IEnumerable<Impressora> collectionAmbientesProducao) =>
                new ProdutoServicoResumoDto
                {
                    Ativo = produtoServico.Ativo ? "Sim" : "Não",
                    Vendavel = produtoServicoEmpresa.Vendavel ? "Sim" : "Não",
                    DataInclusao = produtoServico.Id.CreationTime,
                    IdProdutoServicoEmpresa = produtoServicoEmpresa.Id.ToString(),
                    CodigoInterno = produtoServico.CodigoInterno,
                    CodigoBarras = produtoServico is Produto
                        ? produtoServico.To<Produto>()?.CodigoBarras : string.Empty,
                    CodigoBarrasTributavel = produtoServico is Produto
                        ? produtoServico.To<Produto>()?.CodigoBarrasTributavel : string.Empty,
                    Descricao = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                    Caracteristica = produtoServico.Caracteristica.RemoverCaracteresNaoImprimiveis(),
                    TipoItem = produtoServico.TipoItem?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                    UnidadeMedida = produtoServico.UnidadeMedida.Sigla,
                    Observacao = produtoServico.Observacao,
                    Localizacao = produtoServicoEmpresa is ProdutoEmpresa
                        ? ((ProdutoEmpresaPersistencia)produtoServicoEmpresa.To<ProdutoEmpresa>()).Localizacao?.Descricao
                        : string.Empty,
                    CodigoNcmNbs = produtoServicoEmpresa.NcmNbs.Codigo,
                    Cest = produtoServicoEmpresa is ProdutoEmpresa
                        ? ((ProdutoEmpresaPersistencia)produtoServicoEmpresa.To<ProdutoEmpresa>())
                            .CodigoEspecificadorSubstituicaoTributaria
                        : string.Empty,
                    CodigoBeneficioFiscal = produtoServicoEmpresa is ProdutoEmpresa
                        ? ((ProdutoEmpresaPersistencia)produtoServicoEmpresa.To<ProdutoEmpresa>())
                            .CodigoBeneficioFiscalUf
                        : string.Empty,
                    TributacaoEstadual = tributacaoEstadual?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                    TributacaoEstadualIbsCbs = tributacaoIbsCbs?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                    TributacaoFederal =
                        ((TributacaoFederalPersistencia)tributacaoFederal)?.Descricao.ToStringEmptyWhenNull() ??
                        string.Empty,
                    TributacaoMunicipal = tributacaoMunicipal?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                    LimiteDesconto = produtoServicoEmpresa.LimiteDesconto,
                    PercentualComissao = produtoServicoEmpresa.PercentualComissao,
                    CustoMedio = produtoServicoEmpresa is ProdutoEmpresa ?
                        saldoEstoque == null || saldoEstoque.TotalCompra == 0 || saldoEstoque.QuantidadeCompra == 0
                            ? 0
                            : ((decimal)(saldoEstoque.TotalCompra / saldoEstoque.QuantidadeCompra)).ArredondarParaDuasCasasDecimais() : 0,
                    PrecoCusto = preco.Custo.Valor,
                    PrecoVenda = preco.Venda.Valor,
                    Grupo = subGrupo.IsNotNull()
                        ? ((GrupoPersistencia)collectionGrupos?.FirstOrDefault(x =>
                                ((GrupoPersistencia)x).SubGruposReferencia?.Contains(subGrupo.Id) ?? false))
                            ?.Descricao ?? string.Empty
                        : string.Empty,
                    Subgrupo = subGrupo?.Descricao ?? string.Empty,
                    Quantidade = saldoEstoque?.Quantidade ?? 0,
                    DataUltimaCompra = saldoEstoque?.DataUltimaCompra ?? DateTime.MinValue,
                    DataUltimaVenda = saldoEstoque?.DataUltimaVenda ?? DateTime.MinValue,
                    QuantidadeMaxima = saldoEstoque?.QuantidadeMaxima ?? 0,
                    QuantidadeMinima = saldoEstoque?.QuantidadeMinima ?? 0,
                    QuantidadeSaldo = saldoEstoque?.QuantidadeSaldo ?? 0,
                    Marca = produtoServico is Produto ? produtoServico.To<Produto>()?.Marca?.Descricao.ToStringEmptyWhenNull() ?? string.Empty : string.Empty,
                    Pesavel = produtoServico is Produto
                              && produtoServico.To<Produto>().Pesavel
                        ? "Sim"
                        : "Não",
                    PesoBruto = produtoServico is Produto ? produtoServico.To<Produto>().PesoBruto : 0,
                    PesoLiquido = produtoServico is Produto ? produtoServico.To<Produto>().PesoLiquido : 0,
                    CodigosBarrasAlternativos = produtoServico is Produto
                        ? string.Join("; ", produtoServico.To<Produto>()?.CodigosBarrasAlternativos?.Select(x => x.CodigoBarras) ?? Enumerable.Empty<string>())
                        : string.Empty,
                    RegistroMinisterioSaude = produtoServico is Medicamento
                        ? produtoServico.To<Medicamento>().RegistroMinisterioSaude
                        : string.Empty,
                    Tipo = new Func<TipoProdutoServico>(produtoServico.RetornarTipo).Invoke().RetornarDescricao(),
                    InformacaoEstoque = saldoEstoque == null
                        ? null
                        : ((string)saldoEstoque.InformacaoEstoqueVendido).ToStringEmptyWhenNull(),
                    CodigoContabilEntrada = produtoServico.CodigoContabilEntrada.ToStringEmptyWhenNull(),
                    CodigoContabilSaida = produtoServico.CodigoContabil.ToStringEmptyWhenNull(),
                    AmbienteProducao = produtoServicoEmpresa is ProdutoEmpresa
                        ? collectionAmbientesProducao?.FirstOrDefault(x =>
                            x.Tipo != TipoImpressora.Recibo &&
                            ((ImpressoraPersistencia)x).GruposProdutosServico.Any(y =>
                                ((ProdutoEmpresaPersistencia)produtoServicoEmpresa).Grupos.Contains(y)))?.Descricao.ToStringEmptyWhenNull()
                        : string.Empty
                };
    #endregion
}
