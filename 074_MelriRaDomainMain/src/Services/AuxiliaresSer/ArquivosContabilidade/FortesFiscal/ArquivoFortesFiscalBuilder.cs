/*
 * Builds an ArquivoFortesFiscal. Inputs are collected through chained setter methods, and Build
 * then passes them to a fixed series of section builders: header, products and services, fiscal
 * documents, inventory, daily fuel movement, export declarations, industries and transport
 * documents. After those, it attaches the result of ParticipanteBuilder to the file. The builder
 * and the file it returns are both held in static fields, so every caller of GetInstance shares
 * one instance and one file until Dispose clears them. Build reads its inputs without null checks,
 * so callers set them before calling it. The section builders' return values are not used here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ProdutosServicos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal
{
    public class ArquivoFortesFiscalBuilder : IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every caller. Each run of the private constructor replaces it
        /// with a new empty file.
        /// </summary>
        private static ArquivoFortesFiscal _arquivo;
        private static ArquivoFortesFiscalBuilder _instance;

        /// <summary>
        /// Private, so instances come only through GetInstance. Constructing one always discards
        /// the previous static file in favour of a fresh ArquivoFortesFiscal.Criar() result.
        /// </summary>
        private ArquivoFortesFiscalBuilder()
            => _arquivo = ArquivoFortesFiscal.Criar();

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<ProdutoServicoEmpresa> ProdutosServicosEmpresa { get; protected set; }
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        public virtual IEnumerable<RegistroPafEcf> RegistrosR { get; protected set; }
        /// <summary>
        /// Takes a sequence of strings and returns the matching people. It is only forwarded to
        /// DocumentosFiscaisBuilder.
        /// </summary>
        public virtual Func<IEnumerable<string>, IEnumerable<Pessoa>> ActionObterParticipantes { get; protected set; }

        public virtual Func<string, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }

        public virtual Func<Inventario> ActionObterEstoqueEscriturado { get; protected set; }

        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterOrdensProducao { get; protected set; }

        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterDesmontagens { get; protected set; }

        public virtual IEnumerable<DeclaracaoExportacao> DeclaracoesExportacao { get; protected set; }

        public virtual IEnumerable<Folha> FolhasLmc { get; protected set; }

        public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerrante { get; protected set; }

        public virtual IEnumerable<Tanque> Tanques { get; protected set; }

        public virtual Func<ParametrosInventario, Inventario> ActionGerarInventario { get; protected set; }

        public virtual IEnumerable<ConhecimentoTransporteEletronico> ConhecimentosTransporteEletronicos { get; protected set; }

        public virtual IEnumerable<MovimentacaoCtrc> ConhecimentosTransporte { get; protected set; }

        public virtual Func<IEnumerable<string>, IEnumerable<Movimentacao>> ActionObterMovimentacoesPorListaIds { get; protected set; }
        /// <summary>
        /// Takes parcel ids plus the concrete Parcela subtype wanted, and returns parcels.
        /// ObterParcelas calls it twice per Build, once for payments and once for receipts.
        /// </summary>
        public virtual Func<IEnumerable<ObjectId>, Type, IEnumerable<Parcela>> ActionObterPagamentosRecebimentos { get; protected set; }

        /// <summary>
        /// The first call creates the instance, and with it a new file. Later calls return that
        /// same instance until Dispose sets the field back to null.
        /// </summary>
        public static ArquivoFortesFiscalBuilder GetInstance()
            => _instance ?? (_instance = new ArquivoFortesFiscalBuilder());

        /// <summary>
        /// Returns the shared static file rather than a per-instance one, so it yields null after
        /// Dispose.
        /// </summary>
        public virtual ArquivoFortesFiscal Arquivo()
            => _arquivo;

        /// <summary>
        /// Every Com method follows this pattern: it stores the value as given with no validation
        /// and returns this so calls can be chained. Calling one again overwrites the earlier
        /// value.
        /// </summary>
        public virtual ArquivoFortesFiscalBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterParticipantes(Func<IEnumerable<string>, IEnumerable<Pessoa>> actionObterParticipantes)
        {
            ActionObterParticipantes = actionObterParticipantes;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterMovimentacaoPorId(Func<string, Movimentacao> actionObterMovimentacaoPorId)
        {
            ActionObterMovimentacaoPorId = actionObterMovimentacaoPorId;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComProdutosServicosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            ProdutosServicosEmpresa = produtosServicosEmpresa;
            return this;
        }

        /// <summary>
        /// Keeps only the movements that are DocumentoFiscal and silently drops other Movimentacao
        /// types. A null argument throws ArgumentNullException here. The filter is lazy, so the
        /// source is re-enumerated each time DocumentosFiscais is read, which happens in
        /// ObterParcelas twice and again in the documents section.
        /// </summary>
        public virtual ArquivoFortesFiscalBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            DocumentosFiscais = movimentacoes.OfType<DocumentoFiscal>();
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterEstoqueEscriturado(Func<Inventario> actionObterEstoqueEscriturado)
        {
            ActionObterEstoqueEscriturado = actionObterEstoqueEscriturado;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterOrdensProducao(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionOrdensProducao)
        {
            ActionObterOrdensProducao = actionOrdensProducao;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterDesmontagens(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionDesmontagens)
        {
            ActionObterDesmontagens = actionDesmontagens;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComDeclaracoesExportacao(IEnumerable<DeclaracaoExportacao> declaracoesExportacao)
        {
            DeclaracoesExportacao = declaracoesExportacao;
            return this;
        }

        /// <summary>
        /// Despite the method name, the value lands in FolhasLmc. That is the property Build passes
        /// to MovimentoDiarioCombustivelBuilder.
        /// </summary>
        public virtual ArquivoFortesFiscalBuilder ComMovimentoDiarioCombustiveis(IEnumerable<Folha> folhasLmc)
        {
            FolhasLmc = folhasLmc;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComDescontinuidadesEncerrante(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesEncerrante)
        {
            DescontinuidadesEncerrante = descontinuidadesEncerrante;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComTanques(IEnumerable<Tanque> tanques)
        {
            Tanques = tanques;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionGerarInventario(Func<ParametrosInventario, Inventario> actionGerarInventario)
        {
            ActionGerarInventario = actionGerarInventario;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComRegistrosR(IEnumerable<RegistroPafEcf> registrosR)
        {
            RegistrosR = registrosR;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComConhecimentosTransporteEletronicos(IEnumerable<ConhecimentoTransporteEletronico> conhecimentosTransporteEletronicos)
        {
            ConhecimentosTransporteEletronicos = conhecimentosTransporteEletronicos;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComConhecimentosTransporte(IEnumerable<MovimentacaoCtrc> conhecimentosTransporte)
        {
            ConhecimentosTransporte = conhecimentosTransporte;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterMovimentacoesPorListaIds(Func<IEnumerable<string>, IEnumerable<Movimentacao>> actionObterMovimentacoesPorListaIds)
        {
            ActionObterMovimentacoesPorListaIds = actionObterMovimentacoesPorListaIds;
            return this;
        }

        public virtual ArquivoFortesFiscalBuilder ComActionObterPagamentosRecebimentos(Func<IEnumerable<ObjectId>, Type, IEnumerable<Parcela>> actionObterPagamentosRecebimentos)
        {
            ActionObterPagamentosRecebimentos = actionObterPagamentosRecebimentos;
            return this;
        }

        /// <summary>
        /// Payment and receipt parcels are fetched first because DocumentosFiscaisBuilder needs
        /// them. That step requires DocumentosFiscais and ActionObterPagamentosRecebimentos to be
        /// set, or Build throws before any section runs. The section builders then run in the order
        /// written, each started with Init().
        /// </summary>
        public virtual ArquivoFortesFiscal Build()
        {
            var pagamentos = ObterParcelas<Pagamento, ParcelaPagamento>();
            var recebimentos = ObterParcelas<Recebimento, ParcelaRecebimento>();

            CabecalhoBuilder.Init()
                .ComParametros(Parametros)
                .Build();

            ProdutosServicosBuilder.Init()
                .ComProdutosServicosEmpresa(ProdutosServicosEmpresa)
                .Build();

            DocumentosFiscaisBuilder.Init()
                .ComParametros(Parametros)
                .ComDocumentosFiscais(DocumentosFiscais)
                .ComActionObterParticipantes(ActionObterParticipantes)
                .ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId)
                .ComRegistrosR(RegistrosR)
                .ComPagamentos(pagamentos)
                .ComRecebimentos(recebimentos)
                .Build();

            InventarioBuilder.Init()
                .ComParametros(Parametros)
                .ComActionGerarInventario(ActionGerarInventario)
                .Build();

            MovimentoDiarioCombustivelBuilder.Init()
                .ComParametros(Parametros)
                .ComMovimentoDiarioCombustiveis(FolhasLmc)
                .ComDescontinuidadesEncerrante(DescontinuidadesEncerrante)
                .ComTanques(Tanques)
                .Build();

            DeclaracaoExportacaoBuilder.Init()
                .ComParametros(Parametros)
                .ComDeclaracoesExportacao(DeclaracoesExportacao)
                .Build();

            IndustriasBuilder.Init()
                .ComParametros(Parametros)
                .ComActionObterEstoqueEscriturado(ActionObterEstoqueEscriturado)
                .ComActionObterOrdensProducao(ActionObterOrdensProducao)
                .ComActionObterDesmontagens(ActionObterDesmontagens)
                .Build();

            ConhecimentosTransporteBuilder.Init()
                .ComParametros(Parametros)
                .ComConhecimentosTransporteEletronicos(ConhecimentosTransporteEletronicos)
                .ComConhecimentosTransporte(ConhecimentosTransporte)
                .ComActionObterMovimentacoesPorListaIds(ActionObterMovimentacoesPorListaIds)
                .Build();

            // Runs after every section builder. The file is reached through GetInstance, which
            // reads the same static field returned below. If the singleton had been cleared by
            // Dispose, that call would first create a new instance and thereby a new file.
            GetInstance().Arquivo().ComPar(ParticipanteBuilder.GetInstance().Build());

            // The same object Arquivo() returns, now carrying the participants from
            // ParticipanteBuilder.
            return _arquivo;
        }

        /// <summary>
        /// Gathers the parcel ids of every fiscal document whose PagamentoRecebimento is of type T,
        /// then asks ActionObterPagamentosRecebimentos for those parcels. Documents with a null
        /// PagamentoRecebimento fail the type test and are skipped. Ids are neither deduplicated
        /// nor materialized, so the delegate receives a lazy sequence. For example, with T =
        /// Pagamento, a document whose Pagamento has 2 parcels and another whose Pagamento has 3
        /// give 5 ids, and a document carrying a Recebimento adds none.
        /// </summary>
        private IEnumerable<TResult> ObterParcelas<T, TResult>()
            where T : IPagamentoRecebimento
            where TResult : Parcela
        {
            var parcelasIds = DocumentosFiscais
                .Where(x => x.PagamentoRecebimento is T)
                .SelectMany(x => x.PagamentoRecebimento.Parcelas.Select(p => p.Id));

            // The requested type is chosen from T, not TResult. T = Pagamento asks for
            // ParcelaPagamento, and any other T asks for ParcelaRecebimento. OfType<TResult> then
            // drops whatever the delegate returns that is not TResult.
            return ActionObterPagamentosRecebimentos(parcelasIds, typeof(T) == typeof(Pagamento) ? typeof(ParcelaPagamento) : typeof(ParcelaRecebimento)).OfType<TResult>();
        }

        /// <summary>
        /// Releases nothing; it only clears both static fields. The next GetInstance then builds a
        /// new builder with an empty file, and Arquivo() on an instance kept from before returns
        /// null.
        /// </summary>
        public virtual void Dispose()
        {
            _arquivo = null;
            _instance = null;
        }
    }
}
