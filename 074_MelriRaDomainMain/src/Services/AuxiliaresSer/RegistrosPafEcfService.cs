/*
 * Builds the text of a PAF-ECF registers file for the user's company over a date range.
 * GerarRegistrosPafEcf reads stored PAF-ECF records and fuelling records through the PAF-ECF
 * repository and fills the U1 header from the company's emitter record. It converts each record
 * with Obter or ObterPafNfce and appends P2 records built in parallel from the company's products
 * and price tables. It then calls Salvar on the result and returns its ConteudoDoArquivo. The
 * three injected repositories are only read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer
{
    /// <summary>
    /// The only state is the three readonly repositories set in the constructor; everything built
    /// per call stays in local variables.
    /// </summary>
    [DoNotVirtualize]
    public class RegistrosPafEcfService : IRegistrosPafEcfService
    {
        private readonly IRepositoryRead<Emitente> _pessoaRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public RegistrosPafEcfService(IRepositoryRead<Emitente> pessoaRepositoryRead, IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public IEnumerable<string> GerarRegistrosPafEcf(DateTime dataInicial, DateTime dataFinal, string numeroFabricacao, IEnumerable<string> produtoServicoReferencias, bool completo, bool isPafNfce, IUsuarioIdentity usuarioIdentity)
        {
            var registrosPafEcf = new Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistrosPafEcf(dataInicial, dataFinal);

            // Selects the company's records, narrowed by the fabrication number unless completo,
            // in which case string.Empty is passed instead. Kept records are: every R01 regardless
            // of date; records dated within the range that are not R01, E2, E3, S2 or S3; on
            // dataFinal only, E2 for the given product references or any E3; and faturada table
            // accounts opened within the range.
            var registrosPafEcfDb = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(
                EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(usuarioIdentity.IdEmpresa)
                    .PorNumeroFabricacao(completo ? string.Empty : numeroFabricacao)
                    .And(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR01>()
                        .Or(RegistroPafEcfSpecifications.PorDataMovimento(dataInicial, dataFinal)
                            .PorTipoDiferenteRegistro<RegistroR01>()
                            .PorTipoDiferenteRegistro<RegistroE2>()
                            .PorTipoDiferenteRegistro<RegistroE3>()
                            .PorTipoDiferenteRegistro<RegistroS2>()
                            .PorTipoDiferenteRegistro<RegistroS3>())
                        .Or(RegistroPafEcfSpecifications.PorDataMovimento(dataFinal)
                            .And(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroE2>()
                                .PorIdsProdutoServico(produtoServicoReferencias)
                                .Or(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroE3>())))
                        .Or(RegistroPafEcfSpecifications.PorSituacaoMesaContaCliente(SituacaoMesaConta.Faturada)
                            .PorDataHoraAbertura(dataInicial, dataFinal))));

            // Fuelling records are filtered only by company and movement date, with no
            // fabrication-number filter.
            var gabastecimentoSpecification = AbastecimentoSpecifications
                .PorDataMovimento(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal);

            // Materialised into a list before being merged with the stored records below.
            var abastecimentos = HelperIEnumerable.ToListEmptyWhenNull(_registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroAbastecimento>(
                    gabastecimentoSpecification));

            // ObjectId.Parse throws FormatException when IdEmpresa is not a valid 24-digit hex id.
            var emitente = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            // U1 takes document, state registration from Carteira.Ie, municipal registration and
            // name from the emitter; its key flag comes from NumeroRegistroPafEcfValido.
            registrosPafEcf.RegistroU1.CNPJ = emitente.CpfCnpj;
            registrosPafEcf.RegistroU1.InscricaoEstadual = emitente.Carteira.Ie.Numero;
            registrosPafEcf.RegistroU1.InscricaoMunicipal = emitente.RegistroMunicipal;
            registrosPafEcf.RegistroU1.RazaoSocial = emitente.Nome;
            ((IRegistro)registrosPafEcf.RegistroU1).SetarChaveValida(_registroPafEcfRepositoryRead.NumeroRegistroPafEcfValido());

            // Union uses default equality, so identical objects from the two sources appear once.
            // isPafNfce only switches the converter, ObterPafNfce versus Obter, and ToList runs
            // each conversion once.
            var registros = isPafNfce
                ? registrosPafEcfDb.Union(abastecimentos).Select(x => (IRegistro)x.ObterPafNfce()).ToList()
                : registrosPafEcfDb.Union(abastecimentos).Select(x => (IRegistro)x.Obter()).ToList();

            // P2 records are merged last, so they follow the converted records in the sequence
            // handed to Adicionar.
            registrosPafEcf.Adicionar(registros.Union(ObterRegistrosP2(emitente)));
            // Salvar is called before ConteudoDoArquivo is read.
            registrosPafEcf.Salvar();
            return registrosPafEcf.ConteudoDoArquivo;
        }

        /// <summary>
        /// Yields one P2 for the sale price plus one per price-table item, so a product with two
        /// table items gives three. Parallel.ForEach blocks until every product is done, and
        /// ConcurrentQueue accepts Enqueue from many threads at once. The order across products is
        /// not fixed from run to run.
        /// </summary>
        private IEnumerable<RegistroP2> ObterRegistrosP2(Pessoa emitente)
        {
            var registrosP2 = new ConcurrentQueue<RegistroP2>();

            Parallel.ForEach(_produtoServicoEmpresaRepositoryRead.ObterProdutosServicosEmpresaParaRegistroP2(emitente.Id),
                produtoServicoEmpresa =>
                {
                    registrosP2.Enqueue(ObterRegistroP2(produtoServicoEmpresa, produtoServicoEmpresa.Preco.Venda.Valor, emitente));
                    // The table-item records are listed in full before they are enqueued, so a
                    // failure in ObterRegistroP2 happens before any of that product's items enter
                    // the queue.
                    foreach (var registroP2 in produtoServicoEmpresa.Preco.ItensTabelaPreco.Select(itemTabela => ObterRegistroP2(produtoServicoEmpresa, itemTabela.Preco, emitente))
                        .ToList())
                    {
                        registrosP2.Enqueue(registroP2);
                    }
                });
            
            return registrosP2;
        }

        /// <summary>
        /// The price is passed in, so the same product yields one record per price. The specifier
        /// code is set only for a ProdutoEmpresa; for anything else the ?. chain gives null. When
        /// set, it has its formatting removed and is then formatted to seven alphanumeric
        /// positions. The description is stripped of non-printable characters.
        /// </summary>
        private RegistroP2 ObterRegistroP2(ProdutoServicoEmpresa produtoServicoEmpresa, decimal preco, Pessoa emitente)
        {
            return new RegistroP2((emitente.CpfCnpj), produtoServicoEmpresa.ProdutoServico.CodigoInterno,
                (produtoServicoEmpresa as ProdutoEmpresa)
                    ?.CodigoEspecificadorSubstituicaoTributaria
                    ?.RemoverFormatacao(false)
                    ?.FormatarAlfanumericoPafEcf(7, false), produtoServicoEmpresa.NcmNbs.Codigo,
                produtoServicoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                produtoServicoEmpresa.ProdutoServico.IndicadorArredondamentoTruncamento.Indicador,
                produtoServicoEmpresa.ProdutoServico.IndicadorProducaoPropriaTerceiro.Indicador, preco,
                produtoServicoEmpresa.ObterSituacaoTributariaParaRegistroP2(),
                produtoServicoEmpresa.ObterAliquotaParaRegistroP2(),
                produtoServicoEmpresa.ChavePafValida);
        }
    }
}
