/*
 * Builds the C block of an EFD Contribuições file. It takes in-memory movements, inutilizations,
 * PAF-ECF records and company products, writes record C001, then one C010 per company, and under
 * each C010 one C100 per qualifying fiscal document along with its child records. The three source
 * collections are static, so each construction replaces them for every instance, and Release
 * clears them. A caller constructs (or calls Init) before CriarBlocoC, because the record-building
 * methods enumerate those static collections and LINQ fails on a null source.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Enum.Fiscal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MongoDB.Bson;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public partial class ArquivoEfdContribuicaoBlocoC
    {
        /// <summary>
        /// Static, so it is shared by all instances. It is overwritten by every constructor call
        /// and set to null by Release; the inutilization and PAF-ECF fields below follow the same
        /// rule.
        /// </summary>
        private static IEnumerable<Movimentacao> _movimentacoes { get; set; }

        private static IEnumerable<Inutilizacao> _inutilizacoes { get; set; }

        private static IEnumerable<RegistroPafEcf> _registrosR { get; set; }

        /// <summary>
        /// Per-instance and left untouched by Release, unlike the three static collections above.
        /// </summary>
        private readonly IEnumerable<ProdutoServicoEmpresa> _produtoServicoEmpresas;

        /// <summary>
        /// Writes the three static fields, so building a second instance changes the data an
        /// earlier instance reads when it later builds records.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoEfdContribuicaoBlocoC(
            IEnumerable<Movimentacao> movimentacoes,
            IEnumerable<Inutilizacao> inutilizacoes,
            IEnumerable<RegistroPafEcf> registrosR,
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            _movimentacoes = movimentacoes;
            _inutilizacoes = inutilizacoes;
            _registrosR = registrosR;
            _produtoServicoEmpresas = produtoServicoEmpresas;
        }

        /// <summary>
        /// Drops the static references to the source collections. Until a new instance is
        /// constructed, any method here that enumerates them throws. The per-instance product list
        /// is not cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Release()
        {
            _movimentacoes = null;
            _inutilizacoes = null;
            _registrosR = null;
        }

        /// <summary>
        /// Factory equivalent to the constructor, with the same effect on the shared static fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoEfdContribuicaoBlocoC Init(
            IEnumerable<Movimentacao> movimentacoes,
            IEnumerable<Inutilizacao> inutilizacoes,
            IEnumerable<RegistroPafEcf> registrosR,
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            return new ArquivoEfdContribuicaoBlocoC(movimentacoes, inutilizacoes, registrosR, produtoServicoEmpresas);
        }

        /// <summary>
        /// Returns the same instance so calls can be chained. C010 runs before C100 because it
        /// creates C001, which the C010 records are created from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoEfdContribuicaoBlocoC CriarBlocoC(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            this.CriarBlocoC010(parametros, efdContribuicao);
            this.CriarBlocoC100(efdContribuicao);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarBlocoC010(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // C001 has to exist first, because each C010 below is created and added through
            // BlocoC.RegistroC001.
            efdContribuicao.Arquivo.Versao.BlocoC.CriarRegistroC001();
            this.CriarRegistrosC010(parametros, efdContribuicao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistrosC010(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Yields one entry per distinct pair of reference person and company identification
            // among the movements.
            var empresas = ArquivoEfdContribuicaoBlocoC._movimentacoes
                .GroupBy(x => new { x.PessoaReferencia, Cnpj = x.Empresa.Identificacao })
                .Select(x => new EmpresaBlocoC
                {
                    PessoaReferencia = x.Key.PessoaReferencia,
                    Cnpj = x.Key.Cnpj
                })
                .ToListEmptyWhenNull();

            // Appends companies that appear only in inutilizations, then regroups by CNPJ and
            // reference person so a company found in both sources gets one C010. Example:
            // movements for A/X and B/Y plus an inutilization for A/X give two groups, so two C010
            // records.
            foreach (var empImpl in ArquivoEfdContribuicaoBlocoC._inutilizacoes
                    .GroupBy(x => new { x.PessoaReferencia, Cnpj = x.Empresa.Identificacao })
                    .Select(x => new EmpresaBlocoC
                    {
                        PessoaReferencia = x.Key.PessoaReferencia,
                        Cnpj = x.Key.Cnpj
                    })
                    .ToListEmptyWhenNull()
                .Concat(empresas)
                .ToListEmptyWhenNull()
                .GroupBy(x => new { x.Cnpj, x.PessoaReferencia }))
            {
                var registroC010 = efdContribuicao.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC010();
                registroC010.CNPJ = empImpl.Key.Cnpj;
                // Every C010 is marked as consolidated at the level of the head office
                // registration, whatever the company.
                registroC010.IND_ESCRI = IndicadorDaApuracaoDasContribuicoesECreditos.EscrituracaoConsolidadaNivelDaInscricaoMatriz;

                // All child records are filled into the C010 before it is appended at the end of
                // the loop body.
                this.CriarRegistro010Documentos(parametros, efdContribuicao, empImpl.Key.PessoaReferencia, registroC010);
                this.CriarRegistro010Inutilizacoes(empImpl.Key.PessoaReferencia, registroC010);
                this.CriarRegistro010Registro0203(parametros, efdContribuicao, empImpl.Key.PessoaReferencia, registroC010);
                this.CriarRegistro010Registro0205(parametros, efdContribuicao, empImpl.Key.PessoaReferencia, registroC010);
                this.CriarRegistro010Registro0206(parametros, empImpl.Key.PessoaReferencia, registroC010, efdContribuicao);

                // C110 is written only when incidence is not the non-cumulative regime, while C111
                // is written in every case.
                if (parametros.IndicadorDeIncidenciaTributaria != IndicadorDeIncidenciaTributaria.NaoCumulativo)
                {
                    this.CriarRegistroC010C110(parametros, empImpl.Key.PessoaReferencia, registroC010, efdContribuicao);
                }

                this.CriarRegistros010C111(parametros, empImpl.Key.PessoaReferencia, registroC010, efdContribuicao);

                efdContribuicao.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC010(registroC010);
            }
        }

        /// <summary>
        /// Collects the fiscal documents whose reference person matches the given emitter, filters
        /// them, and appends one C100 per surviving document, with its children, to the given C010.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro010Documentos(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, ObjectId idEmitente, IRegistroC010 registroC010)
        {
            var documentos = new List<Movimentacao>();
            documentos.AddRange(ArquivoEfdContribuicaoBlocoC._movimentacoes
                .OfType<DocumentoFiscal>()
                .Where(x => x.PessoaReferencia == idEmitente));

            // Consumer NF-e, fiscal coupons and manual notes are included regardless of regime.
            // Union also drops repeated entries between the sets.
            var documentosC100 = new List<Movimentacao>();
            documentosC100.AddRange(documentos.OfType<NotaFiscalConsumidorEletronica>()
                .Union<Movimentacao>(documentos.OfType<CupomFiscal>())
                .Union<Movimentacao>(documentos.OfType<NotaFiscalManual>()));

            IEnumerable<Movimentacao> notasFiscaisEletronicas;
            // Outside the non-cumulative regime, every electronic invoice plus purchase invoices
            // are taken. Under it, only outgoing electronic invoices are taken here, and incoming
            // ones are added below.
            if (parametros.IndicadorDeIncidenciaTributaria != IndicadorDeIncidenciaTributaria.NaoCumulativo)
            {
                notasFiscaisEletronicas = documentos.OfType<NotaFiscalEletronica>()
                    .Union<Movimentacao>(documentos.OfType<NotaFiscalCompra>());
            }
            else
            {
                notasFiscaisEletronicas = documentos.OfType<NotaFiscalEletronicaSaida>();
            }
            documentosC100.AddRange(notasFiscaisEletronicas);

            // Under the non-cumulative regime, incoming electronic invoices and purchase invoices
            // are added only if they have at least one item.
            if (parametros.IndicadorDeIncidenciaTributaria == IndicadorDeIncidenciaTributaria.NaoCumulativo)
            {
                documentosC100.AddRange(documentos.OfType<NotaFiscalEletronicaEntrada>()
                    .Union<Movimentacao>(documentos.OfType<NotaFiscalCompra>())
                    .Where(x => x.Itens.Any()));
            }

            foreach (var movimentacao in documentosC100)
            {
                var documento = movimentacao as DocumentoFiscal;
                // Cancelled purchase invoices get no C100 at all, unlike other cancelled
                // documents, which get a reduced C100.
                if (documento is NotaFiscalCompra && HelperObject.Is<Cancelado>(documento.Situacao))
                {
                    continue;
                }
                // A purchase is skipped when every item's CFOP starts with 5 or 6. Example: CFOPs
                // "5102" and "6108" skip it, while one "1102" item keeps it. All returns true on
                // an empty item list, so a purchase with no items is also skipped.
                if (documento is NotaFiscalCompra && ((NotaFiscalCompra)documento).Itens.All(x => x.Cfop.Cfop.StartsWith("5") || x.Cfop.Cfop.StartsWith("6")))
                {
                    continue;
                }
                // The 0140 record is registered only for documents that passed the filters above,
                // before their C100 is built.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(movimentacao, efdContribuicao, parametros);

                var registroC100 = registroC010.CriarRegistroC100();

                // Purchases and incoming electronic invoices count as entries. Every other
                // document counts as an exit.
                registroC100.IND_OPER = documento is NotaFiscalCompra ||
                    MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.Is<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.NotaFiscalEletronicaEntrada>((object)documento) ?
                        TipoDeOperacao.Entrada : TipoDeOperacao.Saida;

                // Only purchase invoices are treated as issued by third parties.
                registroC100.IND_EMIT = documento is NotaFiscalCompra ? EmitenteDoDocumentoFiscal.PorTerceiros : EmitenteDoDocumentoFiscal.Propria;

                registroC100.NUM_DOC = documento.Numero;
                registroC100.COD_MOD = documento.Modelo.Modelo;
                registroC100.SER = documento.Serie;

                registroC100.COD_SIT = GetSituacaoDocumentoFiscal(movimentacao);
                // Cancelled and denied documents keep only number, model, series and access key.
                // Inutilized ones carry no key. In these cases the record is added and the loop
                // moves on, skipping the participant, values and items.
                switch (registroC100.COD_SIT)
                {
                    case SituacaoDoDocumentoFiscal.DocumentoCancelado:
                    case SituacaoDoDocumentoFiscal.NFeOuCTeDenegado:
                        documento.ToDo<DocumentoFiscalEletronico>(fiscal => registroC100.CHV_NFE = fiscal.ChaveAcesso.ToStringOrEmpty());
                        registroC010.AdicionarRegistroC100(registroC100);
                        continue;
                    case SituacaoDoDocumentoFiscal.OperacoesComNFeInutilizadasNaPropriaEmpresa:
                        registroC010.AdicionarRegistroC100(registroC100);
                        continue;
                }

                // The participant code is the string form of the counterpart's reference id.
                registroC100.COD_PART = movimentacao.Pessoa.PessoaReferencia.ToStringOrEmpty();

                documento.ToDo<DocumentoFiscalEletronico>(fiscal => registroC100.CHV_NFE = fiscal.ChaveAcesso.ToStringOrEmpty());
                documento.ToDo<NotaFiscalCompra>(compra => registroC100.IND_FRT = IndicadorIdentificacaoFrete.FretePorContaDoDestinatario.ToStringEnum());
                movimentacao.ToDo<NotaFiscal>(nota =>
                {
                    registroC100.FIN_DOC = nota.FinalidadeEmissaoNFe.ToStringEnum();
                    registroC100.NUM_DOC_CANC = nota.DocumentoReferenciado.ChaveAcesso;

                });
                registroC100.DT_DOC = movimentacao.DataHoraEmissao.Date;
                // Only the first payment entry decides the indicator. With no entries it is
                // SemPagamento; if the first payment type is NaoEspecificado it is Parcelado;
                // otherwise it is AVista.
                movimentacao.ToDo<DocumentoFiscal>(doc => registroC100.IND_PGTO = (
                    !doc.PagamentosFormasPagamento.Any() ?
                        IndicadorPagamentoDoc.SemPagamento :
                        doc.PagamentosFormasPagamento.First().FormaPagamento.Tipo == TipoFormaPagamento.NaoEspecificado ?
                            IndicadorPagamentoDoc.Parcelado :
                            IndicadorPagamentoDoc.AVista).ToStringEnum());
                movimentacao.ToDo<DocumentoFiscal>(doc =>registroC100.VL_DOC = doc.ValorTotalDocumento);
                movimentacao.ToDo<DocumentoFiscal>(doc => registroC100.VL_DESC = doc.ValorTotalDesconto);
                if (registroC100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                {
                    registroC010.AdicionarRegistroC100(registroC100);
                }
                else
                {
                    // Documents that are not consumer NF-e get their C100 totals and C170 item
                    // records. Consumer NF-e get C175 records instead.
                    if (documento.IsNot<NotaFiscalConsumidorEletronica>())
                    {
                        this.PreencherValoresRegistroC100(movimentacao, registroC100);
                        this.CriarRegistrosC170(movimentacao, registroC100, parametros);
                    }
                    else
                    {
                        this.CriarRegistrosC175(movimentacao, registroC100);
                    }
                    registroC010.AdicionarRegistroC100(registroC100);
                }
            }
        }

        /// <summary>
        /// Maps a movement's situation to the C100 situation code. The checks run in a fixed order,
        /// so the first match wins: cancelled, then inutilized, then denied, then concluded
        /// complementary NF-e, then cancelled items, and finally normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SituacaoDoDocumentoFiscal GetSituacaoDocumentoFiscal(object movimentacao)
        {
            var situacao = ((Movimentacao)movimentacao).Situacao;

            if (HelperObject.Is<Cancelado>(situacao))
                return SituacaoDoDocumentoFiscal.DocumentoCancelado;

            if (HelperObject.Is<Inutilizado>(situacao))
                return SituacaoDoDocumentoFiscal.OperacoesComNFeInutilizadasNaPropriaEmpresa;

            if (HelperObject.Is<Denegado>(situacao)) return SituacaoDoDocumentoFiscal.NFeOuCTeDenegado;

            // The complementary code applies only when the situation is concluded and the note's
            // emission purpose is complementary. A concluded note with any other purpose falls
            // through to the item check.
            if (HelperObject.Is<Concluido>(situacao) &&
                HelperObject.Is<NFeComplementar>(((NotaFiscal)movimentacao).FinalidadeEmissaoNFe))
            {
                return SituacaoDoDocumentoFiscal.DocumentoComplementar_ExtemporaneoDeDocumentoNormal;
            }

            // Even a document in a normal situation gets the cancelled-items code if any fiscal
            // item's origin is flagged as cancelled.
            if (((Movimentacao)movimentacao).Itens
                .OfType<IItemDocumentoFiscal>()
                .Any(x => x.OrigemItem.IsCancelado))
            {
                return SituacaoDoDocumentoFiscal.OperacoesComPNFCeCancelados;
            }

            return SituacaoDoDocumentoFiscal.DocumentoNormal;
        }
    }
}
