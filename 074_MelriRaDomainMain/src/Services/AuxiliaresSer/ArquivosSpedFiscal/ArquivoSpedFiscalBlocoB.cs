/*
 * Builds Block B of a SPED Fiscal file (ISS on services) from a set of movements. Init stores the
 * movements in a static field, then CriarBlocoB takes the target file and parameters and writes
 * the block: opening record B001, then, only for companies whose main address has state IBGE code
 * 53, per-document B020 records with B025 breakdowns, then B420, B440 and a single B470 summary,
 * and finally the closing record B990. While filling B020 it also creates participant and
 * observation records through ArquivoSpedFiscalBloco0.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.EntradaDados;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoP;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoX;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Class;
using MelriRa.Infrastructure.Crosscutting.Structures;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.AliquotasIcms;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CFOPs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsTsPisConfins;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Writes Block B records into the file passed to CriarBlocoB, reading the movements stored
    /// earlier by Init.
    /// </summary>
    public class ArquivoSpedFiscalBlocoB
    {
        #region Properties

        /// <summary>
        /// Static, so every instance reads the movements set by the most recent Init until Clear
        /// resets it to null.
        /// </summary>
        private static IEnumerable<Movimentacao> _Movimentacoes;
        private ParametrosArquivoSpedFiscal _Parametros;
        private IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> _SpedFiscal;

        #endregion

        #region Constructor

        /// <summary>
        /// Does not touch the static movements, so an instance made here uses whatever Init last
        /// stored.
        /// </summary>
        public ArquivoSpedFiscalBlocoB()
        {
        }

        /// <summary>
        /// Writes the static field, which replaces the movements seen by any other instance.
        /// </summary>
        private ArquivoSpedFiscalBlocoB(IEnumerable<Movimentacao> movimentacoes)
        {
            _Movimentacoes = movimentacoes;
        }

        /// <summary>
        /// Drops the static reference; CriarBlocoB called after this and before another Init would
        /// find no movements.
        /// </summary>
        internal static void Clear()
        {
            _Movimentacoes = null;
        }

        /// <summary>
        /// Must run before CriarBlocoB, because the document filter in PersistirCamposBlocoB
        /// enumerates the stored movements.
        /// </summary>
        public static ArquivoSpedFiscalBlocoB Init(IEnumerable<Movimentacao> movimentacoes)
        {
            return new ArquivoSpedFiscalBlocoB(movimentacoes);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the target file and parameters in fields so the private Persistir methods can
        /// share them without passing them around.
        /// </summary>
        public virtual void CriarBlocoB(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            _Parametros = parametros;
            _SpedFiscal = spedFiscal;
            PersistirCamposBlocoB();
        }

        private void PersistirCamposBlocoB()
        {
            // When the file's layout version has no Block B, nothing is written, not even the
            // opening and closing records.
            if (_SpedFiscal.Arquivo.Versao.BlocoB.IsNull())
                return;

            // For any state IBGE code other than 53 the block still appears, but holds only the
            // opening and closing records with no data.
            if (_Parametros.Empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge != 53)
            {
                _SpedFiscal.Arquivo.Versao.BlocoB.CriarRegistroB001();

                _SpedFiscal.Arquivo.Versao.BlocoB.CriarRegistroB990();
                return;
            }

            _SpedFiscal.Arquivo.Versao.BlocoB.CriarRegistroB001();

            #region Documentos Fiscais

            // Keeps documents with service value above zero, excluding purchase notes unless they
            // are concluded, and only for the listed fiscal document models.
            var documentosFiscais = _Movimentacoes.OfType<DocumentoFiscal>()
                .Where(x => x.TotalServicos > 0 && (x.IsNot<NotaFiscalCompra>() || x.Situacao.Is<Concluido>()) &&
                            (x.Modelo is NotaFiscal || x.Modelo is NotaFiscalProdutor || x.Modelo is ConhecimentoTransporteRodoviarioCargas ||
                             x.Modelo is NotaFiscalServicos || x.Modelo is NotaFiscalEletronica || x.Modelo is NotaFiscalConsumidorEletronica))
                .ToListEmptyWhenNull();

            // B020 runs first and, besides its own records, creates participant and observation
            // records in Block 0 for each document it fills in full.
            PersistirRegistroB020(documentosFiscais);
            PersistirRegistroB420(documentosFiscais);
            PersistirRegistroB440(documentosFiscais);
            PersistirRegistroB470(documentosFiscais);

            #endregion

            #region Bloco B finalização

            // Closing record is written after all data records so it follows them in the block.
            _SpedFiscal.Arquivo.Versao.BlocoB.CriarRegistroB990();

            #endregion
        }

        /// <summary>
        /// Adds one B020 per filtered document; documents that are canceled, denied or voided in
        /// bulk get only identification fields.
        /// </summary>
        private void PersistirRegistroB020(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            foreach (var documentoFiscal in documentosFiscais)
            {
                var registroB020 = _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.CriarRegistroB020();

                // Purchase notes and incoming electronic notes are reported as incoming
                // operations; every other document counts as outgoing.
                registroB020.IND_OPER = documentoFiscal.Is<NotaFiscalCompra>() || documentoFiscal.Is<NotaFiscalEletronicaEntrada>()
                    ? TipoDeOperacao.Entrada
                    : TipoDeOperacao.Saida;

                // Only purchase notes are marked as issued by third parties; an incoming
                // electronic note still counts as the company's own issue.
                var emitente = documentoFiscal.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiros : EmitenteDoDocumentoFiscal.EmissaoProprio;
                registroB020.IND_EMIT = emitente;

                registroB020.COD_MOD = documentoFiscal.Modelo.Modelo;

                // Situation comes from the Block C helper, so both blocks classify the same
                // document the same way.
                var situacaoDocumento = ArquivoSpedFiscalBlocoC.RetornarSituacaoDocumentoFiscal(documentoFiscal);
                registroB020.COD_SIT = situacaoDocumento;
                registroB020.SER = documentoFiscal.Serie;
                registroB020.NUM_DOC = documentoFiscal.Numero;

                // Access key is filled only when the document is a DocumentoFiscalEletronico;
                // other models leave CHV_NFE unset.
                documentoFiscal.ToDo((DocumentoFiscalEletronico nfe) =>
                {
                    registroB020.CHV_NFE = nfe.ChaveAcesso;
                });

                switch (registroB020.COD_SIT)
                {
                    case SituacaoDoDocumentoFiscal.Cancelada:
                    case SituacaoDoDocumentoFiscal.Denegada:
                        _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.AdicionarRegistroB020(registroB020);
                        break;
                    case SituacaoDoDocumentoFiscal.InutilizadaEmMassa:
                        _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.AdicionarRegistroB020(registroB020);
                        break;
                    // Regular documents also get participant, date, values and B025 children; only
                    // service items that count toward the note total are used.
                    default:
                        registroB020.COD_PART = documentoFiscal.Pessoa.PessoaReferencia.ToStringOrEmpty();
                        registroB020.DT_DOC = documentoFiscal.DataHoraEmissao.Date;

                        // Creates the participant record in Block 0 so COD_PART below refers to an
                        // entry that exists there.
                        ArquivoSpedFiscalBloco0.CriarRegistro0150(documentoFiscal, _SpedFiscal);

                        var itens = documentoFiscal.Itens.OfType<IItemDocumentoFiscalServico>().Where(x => x.CompoeTotalNota)
                            .ToList();

                        // Municipality of service is taken from the first qualifying item only.
                        registroB020.COD_MUN_SERV = itens.FirstOrDefault().CodigoIbgeMunicipioOcorrencia;
                        registroB020.VL_CONT = itens.Sum(x => x.TotalLiquido);
                        registroB020.VL_MAT_TERC = new decimal();
                        registroB020.VL_SUB = new decimal();
                        // Exempt value uses the item's gross Total, while the other amounts use
                        // TotalLiquido.
                        registroB020.VL_ISNT_ISS = itens.Where(x => x.ISS.CstIss is CSTISSIsento).Sum(x => x.Total);
                        // Deduction is net value minus ISS base per item, e.g. net 100 with base
                        // 80 gives 20; an item without IISSNormal data deducts its whole 100.
                        registroB020.VL_DED_BC = itens.Sum(x => x.TotalLiquido - (x.ISS.To<IISSNormal>()?.ValorBaseCalculo ?? 0));
                        // Own ISS base and tax come from items that are not retained; the retained
                        // pair below sums the opposite set, so each item lands in exactly one
                        // pair.
                        registroB020.VL_BC_ISS = itens.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
                        registroB020.VL_ISS = itens.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
                        registroB020.VL_BC_ISS_RT = itens.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
                        registroB020.VL_ISS_RT = itens.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
                        // Observation code returned by the Block 0 helper links this document to
                        // its observation record.
                        registroB020.COD_INF_OBS = ArquivoSpedFiscalBloco0.CriarRegistro0460(documentoFiscal, _SpedFiscal);

                        // Children are attached before the B020 itself is added to B001.
                        PersistirRegistroB025(itens, registroB020);

                        _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.AdicionarRegistroB020(registroB020);

                        break;
                }
            }
        }

        #region RegistroB025

        /// <summary>
        /// Breaks one document's service items into one B025 per distinct pair of ISS rate and
        /// activity code.
        /// </summary>
        private void PersistirRegistroB025(IEnumerable<IItemDocumentoFiscalServico> itens, IRegistroB020 registroB020)
        {
            // Items without IISSNormal data group under rate zero; e.g. items at 5% code A, 5%
            // code A and 2% code A yield two B025 records.
            var itensRegistroB025 = itens.GroupBy(x => new {AliquotaIss = x.ISS.To<IISSNormal>()?.Percentual ?? new decimal(), Codigo = x.Servico.CodigoAtividade.Codigo})
                .ToList();

            foreach (var itemRegistroB025 in itensRegistroB025)
            {
                var registro025 = registroB020.CriarRegistroB025();

                registro025.VL_CONT_P = itemRegistroB025.Sum(x => x.TotalLiquido);
                registro025.VL_BC_ISS_P = itemRegistroB025.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
                registro025.ALIQ_ISS = itemRegistroB025.Key.AliquotaIss;
                registro025.VL_ISS_P = itemRegistroB025.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
                registro025.VL_ISNT_ISS_P = itemRegistroB025.Where(x => x.ISS.CstIss is CSTISSIsento).Sum(x => x.Total);
                registro025.COD_SERV = itemRegistroB025.Key.Codigo;

                registroB020.AdicionarRegistroB025(registro025);
            }
        }

        #endregion

        /// <summary>
        /// Totals outgoing, non-canceled service items across all documents, one B420 per ISS rate
        /// and activity code pair, using the same grouping key as B025.
        /// </summary>
        private void PersistirRegistroB420(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            var itensRegistroB420 = documentosFiscais
                .Where(x => x.IsNot<NotaFiscalCompra>() && x.IsNot<NotaFiscalEletronicaEntrada>() && x.Situacao.IsNot<Cancelado>())
                .SelectMany(x => x.Itens.OfType<IItemDocumentoFiscalServico>().Where(y => y.CompoeTotalNota))
                .GroupBy(x => new { AliquotaIss = x.ISS.To<IISSNormal>()?.Percentual ?? new decimal(), Codigo = x.Servico.CodigoAtividade.Codigo })
                .ToList();

            foreach (var item in itensRegistroB420)
            {
                var registro420 = _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.CriarRegistroB420();
                registro420.VL_CONT = item.Sum(x => x.TotalLiquido);
                registro420.VL_BC_ISS = item.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
                registro420.ALIQ_ISS = item.Key.AliquotaIss;
                registro420.VL_ISNT_ISS = item.Where(x => x.ISS.CstIss is CSTISSIsento).Sum(x => x.Total);
                registro420.VL_ISS = item.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
                registro420.COD_SERV = item.Key.Codigo;

                _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.AdicionarRegistroB420(registro420);
            }
        }

        /// <summary>
        /// Groups documents by operation type and participant reference, one B440 per group, for
        /// retained ISS.
        /// </summary>
        private void PersistirRegistroB440(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            var itensRegistroB440 = documentosFiscais
                .Where(x => x.Is<NotaFiscalCompra>() || x.Is<NotaFiscalEletronicaEntrada>() && x.Situacao.IsNot<Cancelado>())
                .GroupBy(x => new { IndOper = x is NotaFiscalCompra || x is NotaFiscalEletronicaEntrada ? TipoDeOperacao.Entrada : TipoDeOperacao.Saida, CodPar = x.Pessoa.PessoaReferencia.ToString()})
                .ToList();

            foreach (var item in itensRegistroB440)
            {
                // Service items are taken from every document in the group, so retained values add
                // up across that participant's documents.
                var itemServicos = item.SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalServico>().Where(x => x.CompoeTotalNota));
                var registro440 = _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.CriarRegistroB440();

                registro440.IND_OPER = item.Key.IndOper;
                registro440.COD_PART = item.Key.CodPar;
                // Accounting value uses each document's TotalServicos, while base and tax come
                // only from items with retained ISS.
                registro440.VL_CONT_RT = item.Sum(x => x.TotalServicos);
                registro440.VL_BC_ISS_RT = itemServicos.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
                registro440.VL_ISS_RT = itemServicos.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;

                _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.AdicionarRegistroB440(registro440);
            }
        }

        /// <summary>
        /// Builds the single B470 summary from all non-canceled filtered documents, split into
        /// outgoing services, incoming services and outgoing products.
        /// </summary>
        private void PersistirRegistroB470(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            var documentosFiscaisM470 = documentosFiscais.Where(x => x.Situacao.IsNot<Cancelado>());

            var itensFiscaisServicosM470 = documentosFiscaisM470.Where(x => x.IsNot<NotaFiscalCompra>() && x.IsNot<NotaFiscalEletronicaEntrada>())
                .SelectMany(x => x.Itens.OfType<IItemDocumentoFiscalServico>().Where(y => y.CompoeTotalNota));
            var itensFiscaisServicosEntradaM470 = documentosFiscaisM470.Where(x => x.Is<NotaFiscalCompra>() || x.Is<NotaFiscalEletronicaEntrada>())
                .SelectMany(x => x.Itens.OfType<IItemDocumentoFiscalServico>().Where(y => y.CompoeTotalNota));
            var itensFiscaisProdutosM470 = documentosFiscaisM470.Where(x => x.IsNot<NotaFiscalCompra>() && x.IsNot<NotaFiscalEletronicaEntrada>())
                .SelectMany(x => x.Itens.OfType<IItemDocumentoFiscalProduto>().Where(y => y.CompoeTotalNota));

            var registro470 = _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.CriarRegistroB470();

            registro470.VL_CONT = itensFiscaisServicosM470.Sum(x => x.TotalLiquido);
            registro470.VL_MAT_TERC = new decimal(0);
            // Own material value is the net total of product items on outgoing documents.
            registro470.VL_MAT_PROP = itensFiscaisProdutosM470.Sum(x => x.TotalLiquido);
            registro470.VL_SUB = new decimal(0);
            registro470.VL_ISNT = itensFiscaisServicosM470.Where(x => x.ISS.CstIss is CSTISSIsento).Sum(x => x.Total);
            // Deductions are the sum of the material, subcontracting and exempt amounts; with the
            // two fixed zeros this equals own material plus exempt.
            registro470.VL_DED_BC = registro470.VL_MAT_TERC + registro470.VL_MAT_PROP + registro470.VL_SUB +
                                    registro470.VL_ISNT;
            registro470.VL_BC_ISS = itensFiscaisServicosM470.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
            registro470.VL_BC_ISS_RT = itensFiscaisServicosM470.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorBaseCalculo) ?? 0;
            registro470.VL_ISS = itensFiscaisServicosM470.Where(x => !(x.ISS is IISSRetido)).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
            registro470.VL_ISS_RT = itensFiscaisServicosM470.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
            registro470.VL_DED = new decimal(0);
            // ISS due is own ISS minus retained ISS minus deductions, floored at zero: e.g. 50 own
            // and 70 retained gives minus 20, reported as 0.
            var issREC = registro470.VL_ISS - registro470.VL_ISS_RT - registro470.VL_DED;
            registro470.VL_ISS_REC = issREC >= new decimal(0) ? issREC : new decimal(0);
            // Substitution ISS comes from retained ISS on incoming documents, unlike the retained
            // fields above, which use outgoing items.
            registro470.VL_ISS_ST = itensFiscaisServicosEntradaM470.Where(x => x.ISS is IISSRetido).Sum(x => x.ISS.To<IISSNormal>()?.ValorIss) ?? 0;
            registro470.VL_ISS_REC_UNI = new decimal(0);

            // Assigned rather than added, so B001 holds one B470 and a second call would replace
            // it.
            _SpedFiscal.Arquivo.Versao.BlocoB.RegistroB001.RegistroB470 = registro470;
        }

        #endregion
    }

}
