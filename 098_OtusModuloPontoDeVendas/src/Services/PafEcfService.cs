/*
 * Persists fiscal records for a point-of-sale fiscal printer and builds the signed fiscal file
 * from them. Each Salvar method fills one fiscal record object from printer data, wraps it through
 * CriarRegistroR with the selected company's id and a movement date, and writes it to the
 * RegistroPafEcf repository. SalvarReducaoZ also upserts one row per day and totalizer and
 * refreshes a daily summary (MapaResumoLocal). GerarArquivoRegistrosPafEcf asks a remote module
 * service for the file lines, writes and signs a text file under the Fiscal folder and, when
 * required, zips it into a Pendente folder. VerificarTransmissaoRegistrosPafEcf reports on those
 * pending zips, and GerarArquivosRemessaRegistrosPafEcf moves them; every record creation reads
 * the current session, so a company profile must be selected first.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Holds no mutable state of its own. All persistence goes through the injected repositories,
    /// and the session service supplies the company id stamped on every record.
    /// </summary>
    public class PafEcfService : IPafEcfService
    {
        /// <summary>
        /// Remote channel, used only to request the file lines from the file-generation module
        /// service.
        /// </summary>
        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Supplies the ECF fabrication number used in file names, plus the software-house data and
        /// authenticated-file hashes copied into R01.
        /// </summary>
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Daily summaries matched by fabrication number and movement date; only SalvarMapaResumo
        /// reads and writes them.
        /// </summary>
        private readonly IRepositoryRead<MapaResumoLocal> _mapaResumoRepositoryRead;
        private readonly IRepositoryBaseWrite<MapaResumoLocal> _mapaResumoRepositoryWrite;
        /// <summary>
        /// One shared store for every record kind written here (R01, R02, R03, R06, R07 and A2);
        /// lookups tell them apart by record type plus further fields.
        /// </summary>
        private readonly IRepositoryBaseWrite<RegistroPafEcf> _registroRRepositoryPafBaseWrite;
        private readonly IRepositoryRead<RegistroPafEcf> _registroRRepositoryPafBaseRead;
        /// <summary>
        /// Only stores the dependencies. None is null-checked, so a missing one surfaces on first
        /// use.
        /// </summary>
        public PafEcfService(IWService service,
                                                 ISessaoService sessaoService,
                                                 IArquivoAuxiliarService arquivoAuxiliarService,
                                                 IConfiguracaoClientService configuracaoClientService,
                                                 IRepositoryRead<MapaResumoLocal> mapaResumoRepositoryRead,
                                                 IRepositoryBaseWrite<MapaResumoLocal> mapaResumoRepositoryWrite,
                                                 IRepositoryBaseWrite<RegistroPafEcf> registroRRepositoryPafBaseWrite,
                                                 IRepositoryRead<RegistroPafEcf> registroRRepositoryPafBaseRead)
        {
            _service = service;
            _sessaoService = sessaoService;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _configuracaoClientService = configuracaoClientService;
            _mapaResumoRepositoryRead = mapaResumoRepositoryRead;
            _mapaResumoRepositoryWrite = mapaResumoRepositoryWrite;
            _registroRRepositoryPafBaseWrite = registroRRepositoryPafBaseWrite;
            _registroRRepositoryPafBaseRead = registroRRepositoryPafBaseRead;
        }
        /// <summary>
        /// Writes everything a Z reduction produces, in this order: the R02 header, the R03
        /// totalizer rows, the R06 entry with denomination RZ, then the daily summary. R02, R03 and
        /// R06 saves are upserts keyed by fabrication number and movement date, so running it again
        /// for the same day updates stored rows instead of duplicating them. The exception is a
        /// stored row that fails its key check, which is left as is.
        /// </summary>
        public void SalvarReducaoZ(IEcfDadosReducaoZ dadosReducaoZ)
        {
            RegistroR02 registro02 = RegistroR02.Criar();
            registro02.NumeroDeFabricacao = dadosReducaoZ.NumeroFabricacao;
            registro02.MfAdicional = dadosReducaoZ.MfAdicional;
            registro02.ModeloDoEcf = dadosReducaoZ.Modelo;
            registro02.CRZ = dadosReducaoZ.Crz;
            registro02.COO = dadosReducaoZ.Coo;
            registro02.CRO = dadosReducaoZ.Cro;
            registro02.DataDoMovimento = dadosReducaoZ.DataMovimento;
            registro02.DataHoraDeEmissao = dadosReducaoZ.DataHora;
            registro02.VendaBrutaDiaria = dadosReducaoZ.VendaBruta;
            registro02.GtFinal = dadosReducaoZ.GrandeTotal;
            registro02.NumeroCooInicial = dadosReducaoZ.PrimeiroCoo;
            // The final COO of the range is the reduction's own COO, the same value stored in COO
            // above.
            registro02.NumeroCooFinal = dadosReducaoZ.Coo;
            registro02.NumeroDoUsuario = dadosReducaoZ.NumeroUsuario.ToString();
            registro02.NumeroDeOrdemSequencialDeEquipamento = dadosReducaoZ.NumeroEcf;
            registro02.ParametroDoEcfParaIncidenciaDeDescontoDoIssqn = dadosReducaoZ.PermiteDescontoIss
                ? ParametroDoEcfParaIncidenciaDeDescontoDoISSQN.Nenhum
                : ParametroDoEcfParaIncidenciaDeDescontoDoISSQN.AntesDaIncidencia;

            // Matched only by record type, fabrication number and movement date, so there is at
            // most one R02 per ECF per day to update.
            SalvarRegistrosPafEcfReducaoZ<RegistroR02>(CriarRegistroR(registro02, registro02.DataDoMovimento));

            // Totalizers with zero or negative value produce no R03 row. The summary built in
            // SalvarMapaResumo differs here, because it keeps every totalizer.
            foreach (IEcfAliquota aliquota in dadosReducaoZ.Totalizadores.Where(a => a.Valor > 0))
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.ValorAcumulado = aliquota.Valor;
                // Starts as the SiglaPaf description of the tax type. For the two types tested
                // below, it gets an index prefix and a rate suffix.
                registro03.TotalizadorParcial = HelperEnum.RetornarDescricaoPeloValor<SiglaPafAttribute>(aliquota.Tipo);

                if (aliquota.Tipo == Tributacao.IndNaoTributado || aliquota.Tipo == Tributacao.Tributado_ICMS)
                {
                    // The result is ToStringLeftZero of the aliquota Id with width 2, then the
                    // sigla, then the percentage formatted by FormatarNumericoPafEcf with
                    // arguments 4 and 2. Adding the Id and rate lets two rates of the same type
                    // form separate R03 keys.
                    registro03.TotalizadorParcial = HelperInteger.ToStringLeftZero(aliquota.Id, 2)
                        + registro03.TotalizadorParcial
                        + Formatos.FormatarNumericoPafEcf(aliquota.Percentual, 4, 2, true);
                }

                // R03 rows are upserted by TotalizadorParcial, so each distinct code gets its own
                // row for the day.
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            // Each adjustment below is written only when positive, under a fixed totalizer code
            // that also serves as its R03 key.
            if (dadosReducaoZ.DescontoIcms > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "DT"; //"DI | DS | DT"
                registro03.ValorAcumulado = dadosReducaoZ.DescontoIcms;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            if (dadosReducaoZ.DescontoIss > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "DS"; //"DI | DS"
                registro03.ValorAcumulado = dadosReducaoZ.DescontoIss;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            if (dadosReducaoZ.AcrescimoIcms > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "AT"; //"AI | AS | AT"
                registro03.ValorAcumulado = dadosReducaoZ.AcrescimoIcms;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            if (dadosReducaoZ.AcrescimoIss > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "AS"; //"AI | AS"
                registro03.ValorAcumulado = dadosReducaoZ.AcrescimoIss;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            if (dadosReducaoZ.CancelamentoIcms > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "Can-T"; //"Can-I | Can-S | Can-T"
                registro03.ValorAcumulado = dadosReducaoZ.CancelamentoIcms;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            if (dadosReducaoZ.CancelamentoIss > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "Can-S"; //"Can-I | Can-S"
                registro03.ValorAcumulado = dadosReducaoZ.CancelamentoIss;
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            // All non-fiscal totalizers collapse into one OPNF row holding their sum. For
            // instance, values 10 and 5 give one row of 15, and a sum of zero writes nothing.
            if (dadosReducaoZ.TotalizadoresNaoFiscais.Sum(a => a.Valor) > 0)
            {
                RegistroR03 registro03 = CriarRegistroR03(dadosReducaoZ);
                registro03.TotalizadorParcial = "OPNF";
                registro03.ValorAcumulado = dadosReducaoZ.TotalizadoresNaoFiscais.Sum(a => a.Valor);
                this.SalvarRegistroR03(CriarRegistroR(registro03, registro02.DataDoMovimento));
            }

            // Records the reduction itself as a document identified by its COO.
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = dadosReducaoZ.NumeroFabricacao;
            registroR06.MfAdicional = dadosReducaoZ.MfAdicional;
            registroR06.ModeloDoEcf = dadosReducaoZ.Modelo;
            registroR06.NumeroDoUsuario = dadosReducaoZ.NumeroUsuario.ToString();
            registroR06.COO = dadosReducaoZ.Coo;
            registroR06.Denominacao = DenominacaoRegistroR06.RZ;
            registroR06.DataHoraFinalDeEmissao = dadosReducaoZ.DataHora;
            registroR06.Marca = dadosReducaoZ.Marca;

            // DataMovimento here is the same value used as the R02 movement date above.
            SalvarRegistroR06(CriarRegistroR(registroR06, dadosReducaoZ.DataMovimento));

            // Runs last, after all fiscal records for the reduction have been written.
            this.SalvarMapaResumo(dadosReducaoZ);
        }

        /// <summary>
        /// Upserts a record whose only identity is its type T, fabrication number and movement
        /// date; it is used for R02. T only selects the type filter, so it must match the record
        /// wrapped in registroR.
        /// </summary>
        private void SalvarRegistrosPafEcfReducaoZ<T>(RegistroR registroR)
        {
            RegistroPafEcf registroRbase = this._registroRRepositoryPafBaseRead.FindOne(
                RegistroPafEcfSpecifications.PorTipoRegistro<T>(
                    RegistroPafEcfSpecifications.PorDataMovimento(
                        RegistroPafEcfSpecifications.PorNumeroFabricacao(registroR.NumeroFabricacao),
                        registroR.DataMovimento)));

            SalvarRegistroR(registroRbase, registroR);
        }

        /// <summary>
        /// Also matches COO. Distinct R06 documents on the same day therefore stay separate rows,
        /// while a repeated save of the same COO updates one row.
        /// </summary>
        private void SalvarRegistroR06(RegistroR registroR)
        {
            RegistroPafEcf registroRbase = this._registroRRepositoryPafBaseRead.FindOne(
                RegistroPafEcfSpecifications.PorRegistroR06Coo(
                    RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR06>(
                        RegistroPafEcfSpecifications.PorDataMovimento(
                            RegistroPafEcfSpecifications.PorNumeroFabricacao(registroR.NumeroFabricacao),
                            registroR.DataMovimento)),
                    registroR.Registro.To<RegistroR06>().COO));

            SalvarRegistroR(registroRbase, registroR);
        }

        /// <summary>
        /// Adds TotalizadorParcial to the match, giving one R03 row per totalizer code per ECF and
        /// day.
        /// </summary>
        private void SalvarRegistroR03(RegistroR registroR)
        {
            RegistroPafEcf registroRbase = this._registroRRepositoryPafBaseRead.FindOne(
                RegistroPafEcfSpecifications.PorTotalizadorParcial(
                    RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>(
                        RegistroPafEcfSpecifications.PorDataMovimento(
                            RegistroPafEcfSpecifications.PorNumeroFabricacao(registroR.NumeroFabricacao),
                            registroR.DataMovimento)),
                    registroR.Registro.To<RegistroR03>().TotalizadorParcial));

            SalvarRegistroR(registroRbase, registroR);
        }

        /// <summary>
        /// Shared upsert rule. When nothing matches, the record is added. When the stored row has
        /// ChavePafValida false, nothing is written. Otherwise the stored row is updated with the
        /// new data through registroR.Atualizar.
        /// </summary>
        private void SalvarRegistroR(RegistroPafEcf registroRbase, RegistroR registroR)
        {
            if (registroRbase.IsNull())
            {
                _registroRRepositoryPafBaseWrite.Add(registroR);
                return;
            }

            // A stored record whose key check fails is neither replaced nor updated, and the new
            // data for it is dropped.
            if (!registroRbase.ChavePafValida)
            {
                return;
            }

            _registroRRepositoryPafBaseWrite.Update(registroR.Atualizar(registroRbase));
        }

        /// <summary>
        /// Fills the fields shared by every R03 row of a reduction; callers set only the totalizer
        /// code and the accumulated value. MfAdicional is trimmed here, so it must not be null.
        /// </summary>
        private RegistroR03 CriarRegistroR03(IEcfDadosReducaoZ dadosReducaoZ)
        {
            RegistroR03 registro03 = RegistroR03.Criar();
            registro03.NumeroDeFabricacao = dadosReducaoZ.NumeroFabricacao;
            registro03.MfAdicional = dadosReducaoZ.MfAdicional.Trim();
            registro03.ModeloDoEcf = dadosReducaoZ.Modelo;
            registro03.NumeroDoUsuario = dadosReducaoZ.NumeroUsuario.ToString();
            registro03.CRZ = dadosReducaoZ.Crz;
            registro03.DataDoMovimento = dadosReducaoZ.DataMovimento;
            return registro03;
        }

        /// <summary>
        /// Rebuilds the day's summary from the reduction and chains it to the previous summary of
        /// the same ECF. The day's initial COO and opening value come from the latest earlier day
        /// found.
        /// </summary>
        private void SalvarMapaResumo(IEcfDadosReducaoZ dadosReducaoZ)
        {
            // Fetches every summary for this ECF dated on or before the movement day, so the
            // current day and its predecessors come back in one query.
            var mapaResumo =
                _mapaResumoRepositoryRead.Find(
                    MapaResumoLocalSpecifications.PorDataMovimentoMenorIgual(
                        MapaResumoLocalSpecifications.PorNumeroFabricacao(
                            MapaResumoLocalSpecifications.All(),
                            dadosReducaoZ.NumeroFabricacao),
                        dadosReducaoZ.DataMovimento.Date));

            var mapaResumoDia = mapaResumo.FirstOrDefault(x => x.DataMovimento.Date.Equals(dadosReducaoZ.DataMovimento.Date));

            // Latest summary strictly before the movement day, if any. Days without a summary are
            // skipped, not treated as zero.
            var mapaResumoAnterior = mapaResumo.Where(x => x.DataMovimento.Date < dadosReducaoZ.DataMovimento.Date).OrderBy(x => x.DataMovimento).LastOrDefault();

            // The new summary's values come straight from the reduction, and the final value of
            // the day is the grand total. For example, a previous day with final COO 150 and final
            // value 9000 gives initial COO 151 and opening value 9000. With no earlier summary,
            // the initial COO is 1 and the opening value 0.
            MapaResumoLocal novo = MapaResumoLocal.Criar().ComNumeroFabricacao(dadosReducaoZ.NumeroFabricacao)
                .ComContadorReducaoZ(dadosReducaoZ.Crz)
                .ComContadorReinicioOperacao(dadosReducaoZ.Cro)
                .ComDataMovimento(dadosReducaoZ.DataMovimento)
                .ComNumeroCooFinal(dadosReducaoZ.Coo)
                .ComNumeroCooInicial((mapaResumoAnterior?.NumeroCooFinal ?? 0) + 1).ComValorInicioDia(mapaResumoAnterior?.ValorFinalDia ?? 0)
                .ComVendaBruta(dadosReducaoZ.VendaBruta)
                .ComAcrescimoIcms(dadosReducaoZ.AcrescimoIcms)
                .ComAcrescimoIss(dadosReducaoZ.AcrescimoIss)
                .ComAcrescimoNf(dadosReducaoZ.AcrescimoNf)
                .ComCancelamentoIcms(dadosReducaoZ.CancelamentoIcms)
                .ComCancelamentoIss(dadosReducaoZ.CancelamentoIss)
                .ComCancelamentoNf(dadosReducaoZ.CancelamentoNf)
                .ComCcd(dadosReducaoZ.Ccd)
                .ComCcf(dadosReducaoZ.Ccf)
                .ComDescontoIcms(dadosReducaoZ.DescontoIcms)
                .ComDescontoIss(dadosReducaoZ.DescontoIss)
                .ComDescontoNf(dadosReducaoZ.DescontoNf)
                .ComGnf(dadosReducaoZ.Gnf)
                .ComGrg(dadosReducaoZ.Grg)
                .ComValorFinalDia(dadosReducaoZ.GrandeTotal)
                .ComMapaResumoAliquotas(
                    dadosReducaoZ.Totalizadores.Select(x => MapaResumoAliquotaLocal.Criar().ComPercentual(x.Percentual).ComTributacao(x.Tipo).ComValorAcumulado(x.Valor)).ToArray());

            // Keeps one summary per ECF per day: insert when the day has none, otherwise merge the
            // new values into the stored one through Atualizar.
            if (mapaResumoDia.IsNull())
            {
                _mapaResumoRepositoryWrite.Add(novo);
                return;
            }

            _mapaResumoRepositoryWrite.Update(novo.Atualizar(mapaResumoDia));
        }

        /// <summary>
        /// Appends an R06 for a management report with no lookup, so each call adds a row even for
        /// a repeated COO. Conference reports for a customer account or a table get denomination
        /// NC, and every other report gets RG.
        /// </summary>
        public void SalvarRelatorioGerencial(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, int grg, string marca, DateTime dataHora, RelatoriosGerenciais relatorioGerencial, DateTime dataHoraMovimento)
        {
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = numeroFabricacao;
            registroR06.MfAdicional = letraMf;
            registroR06.ModeloDoEcf = modeloEcf;
            registroR06.NumeroDoUsuario = numeroUsuario.ToString();
            registroR06.COO = coo;
            registroR06.GNF = gnf;
            registroR06.GRG = grg;
            registroR06.Denominacao = relatorioGerencial == RelatoriosGerenciais.ConferenciaContaCliente || relatorioGerencial == RelatoriosGerenciais.ConferenciaMesa ?
                DenominacaoRegistroR06.NC : DenominacaoRegistroR06.RG;
            registroR06.DataHoraFinalDeEmissao = dataHora;
            registroR06.Marca = marca;

            _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(registroR06, dataHoraMovimento));
        }

        /// <summary>
        /// Appends an R06 for a debit/credit voucher with denomination CC, recording its CDC
        /// counter. No existing row is checked.
        /// </summary>
        public void SalvarComprovanteDebitoCredito(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, int cdc, string marca, DateTime dataHora, DateTime dataHoraMovimento)
        {
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = numeroFabricacao;
            registroR06.MfAdicional = letraMf;
            registroR06.ModeloDoEcf = modeloEcf;
            registroR06.NumeroDoUsuario = numeroUsuario.ToString();
            registroR06.COO = coo;
            registroR06.GNF = gnf;
            registroR06.CDC = cdc;
            registroR06.Denominacao = DenominacaoRegistroR06.CC;
            registroR06.DataHoraFinalDeEmissao = dataHora;
            registroR06.Marca = marca;

            _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(registroR06, dataHoraMovimento));
        }

        /// <summary>
        /// Appends an R06 for a non-fiscal voucher. Then, for each payment species, it adds one R07
        /// payment row and one A2 row, all with the same movement date. An empty species list
        /// writes only the R06, and letraMf is trimmed, so it must not be null.
        /// </summary>
        public void SalvarComprovanteNaoFiscal(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, int gnf, string marca, DateTime dataHora, IEnumerable<IEcfEspeciePagamento> especiePagamentos, DateTime dataHoraMovimento)
        {
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = numeroFabricacao;
            registroR06.MfAdicional = letraMf.Trim();
            registroR06.ModeloDoEcf = modeloEcf;
            registroR06.NumeroDoUsuario = numeroUsuario.ToString();
            registroR06.COO = coo;
            registroR06.GNF = gnf;
            registroR06.Denominacao = DenominacaoRegistroR06.CN;
            registroR06.DataHoraFinalDeEmissao = dataHora;
            registroR06.Marca = marca;

            _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(registroR06, dataHoraMovimento));

            foreach (var especiePagamento in especiePagamentos)
            {
                // CCF is written as 0 and the reversal indicator as Nenhum with value 0. The
                // payment is tied to the voucher through COO and GNF.
                _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(new RegistroR07()
                {
                    NumeroDeFabricacao = numeroFabricacao,
                    MfAdicional = letraMf.Trim(),
                    ModeloDoEcf = modeloEcf,
                    NumeroDoUsuario = numeroUsuario,
                    COO = coo,
                    CCF = 0,
                    GNF = gnf,
                    MeioDePagamento = especiePagamento.Descricao,
                    ValorPago = especiePagamento.Valor,
                    IndicadorDeEstorno = IndicadorDeEstorno.Nenhum,
                    ValorEstornado = 0
                }, dataHoraMovimento));

                // Built directly rather than through CriarRegistroR, with document type
                // ComCpfNaoIdentificado and default(ObjectId) as its last argument. It reads the
                // same session company id.
                var registroA2 = new RegistroPafEcf(RegistroA2.Criar()
                    .ComData(dataHoraMovimento)
                    .ComMeioPagamento(especiePagamento.Descricao)
                    .ComTipoDocumento(TipoDeDocumento.ComCpfNaoIdentificado)
                    .ComValor(especiePagamento.Valor), dataHoraMovimento, ObjectId.Parse(this._sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id), default(ObjectId));

                this._registroRRepositoryPafBaseWrite.Add(registroA2);
            }
        }

        /// <summary>
        /// Appends an R06 with denomination LX for an X reading, with no lookup.
        /// </summary>
        public void SalvarLeituraX(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, string marca, DateTime dataHora, DateTime dataHoraMovimento)
        {
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = numeroFabricacao;
            registroR06.MfAdicional = letraMf;
            registroR06.ModeloDoEcf = modeloEcf;
            registroR06.NumeroDoUsuario = numeroUsuario.ToString();
            registroR06.COO = coo;
            registroR06.Denominacao = DenominacaoRegistroR06.LX;
            registroR06.DataHoraFinalDeEmissao = dataHora;
            registroR06.Marca = marca;

            // The row is filed under dataHora instead of the movement date only when dataHora's
            // year is more than one ahead. For example, a dataHora year two past the movement year
            // uses dataHora, while a gap of one year or less keeps dataHoraMovimento.
            var data = dataHora.Year - dataHoraMovimento.Year > 1 ? dataHora : dataHoraMovimento;

            _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(registroR06, data));
        }

        /// <summary>
        /// Wraps any fiscal record with its movement date and the selected company's id. It needs a
        /// selected profile with a company, and ObjectId.Parse throws FormatException if that id is
        /// not a valid ObjectId string.
        /// </summary>
        private RegistroR CriarRegistroR(IRegistroPafEcf registro, DateTime dataHoraMovimento)
        {
            string id = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id;

            return new RegistroR(registro, dataHoraMovimento, ObjectId.Parse(id), new ObjectId());
        }

        /// <summary>
        /// Appends an R06 with denomination MF for a fiscal memory reading, with no lookup.
        /// </summary>
        public void SalvarLeituraMemoriaFiscal(string numeroFabricacao, string letraMf, string modeloEcf, int numeroUsuario, int coo, string marca, DateTime dataHora, DateTime dataHoraMovimento)
        {
            RegistroR06 registroR06 = RegistroR06.Criar();
            registroR06.NumeroDeFabricacao = numeroFabricacao;
            registroR06.MfAdicional = letraMf;
            registroR06.ModeloDoEcf = modeloEcf;
            registroR06.NumeroDoUsuario = numeroUsuario.ToString();
            registroR06.COO = coo;
            registroR06.Denominacao = DenominacaoRegistroR06.MF;
            registroR06.DataHoraFinalDeEmissao = dataHora;
            registroR06.Marca = marca;

            _registroRRepositoryPafBaseWrite.Add(CriarRegistroR(registroR06, dataHoraMovimento));
        }

        /// <summary>
        /// Keeps one R01 per fabrication number. It combines the ECF data passed in with the logged
        /// company's CpfCnpj and Ie and with the software-house data from the auxiliary file
        /// service.
        /// </summary>
        public void SalvarRegistroR01(string numeroFabricacao, string letraMf, string marca, string modeloEcf, int numeroUsuario, string versaoSoftwareBasico, DateTime dataHoraSoftwareBasico, int numeroSequencial)
        {
            Pessoa empresaLogada = this._sessaoService.Sessao.Perfis.ItemSelecionado.Empresa;

            RegistroPafEcf registroR01base = this._registroRRepositoryPafBaseRead.FindOne(
                RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR01>(
                    RegistroPafEcfSpecifications.PorNumeroFabricacao(numeroFabricacao)));

            RegistroR01 registro01 = new RegistroR01(
                numeroFabricacao, letraMf, marca, modeloEcf, versaoSoftwareBasico, dataHoraSoftwareBasico, numeroSequencial,
                empresaLogada.CpfCnpj, empresaLogada.Ie, this._arquivoAuxiliarService.Cnpj, this._arquivoAuxiliarService.Ie,
                this._arquivoAuxiliarService.Im, this._arquivoAuxiliarService.RazaoSocialSoftwareHouse, this._arquivoAuxiliarService.NomeAplicativo,
                this._arquivoAuxiliarService.VersaoAplicativo, this._arquivoAuxiliarService.Md5ArquivosAutenticados, this._arquivoAuxiliarService.VersaoErPafEcf);

            // Reuses the stored R01's Id so Update targets that row; when none exists, a fresh Id
            // is generated. The record is dated DateTime.Today, not with a movement date.
            this._registroRRepositoryPafBaseWrite.Update(new RegistroR(
                registro01, DateTime.Today, ObjectId.Parse(empresaLogada.Id),
                registroR01base?.Id ?? ObjectId.GenerateNewId()));
        }

        /// <summary>
        /// Fetches the lines from the remote module, writes them to a text file in the Fiscal
        /// folder, signs the file, optionally zips it for transmission, and shows a confirmation.
        /// ids goes to ProdutoServicoReferencias, and null becomes an empty list.
        /// </summary>
        public void GerarArquivoRegistrosPafEcf(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ids = null, bool completo = false)
        {
            string numeroFabricacao = _arquivoAuxiliarService.NumeroFabricacaoEcf;

            GeradorArquivoRegistrosPafEcfDto parametros = new GeradorArquivoRegistrosPafEcfDto()
            {
                DataInicial = dataInicial,
                DataFinal = dataFinal,
                NumeroFabricacao = numeroFabricacao,
                ProdutoServicoReferencias = ids.ToListEmptyWhenNull(),
                Completo = completo
            };

            ConfiguracaoClient configuracaoClient = _configuracaoClientService.ObterConfiguracao();

            // Throws before any file work when no ECF configuration is present.
            if (configuracaoClient.Ecf == null)
            {
                throw new SemConfiguracaoEcfException();
            }

            string codigoIdentificacao = configuracaoClient.Ecf.CodigoNacionalIdentificacao;
            // A blank national identification code is replaced by a fixed reminder text, so the
            // file is still produced but its name shows the missing setting.
            string ariviosIdentificacao = String.IsNullOrWhiteSpace(codigoIdentificacao) ? "ConfigureOCodigoNacionalDeIdentificacao" : codigoIdentificacao;

            // The name is the identification part, then CopiarTextoDaDireitaParaEsquerda applied
            // to numeroFabricacao with 14, then dataInicial as ddMMyyyy, then .txt.
            var nomeArquivo = $"{ariviosIdentificacao}" +
                $"{numeroFabricacao.CopiarTextoDaDireitaParaEsquerda(14)}" +
                $"{dataInicial:ddMMyyyy}.txt";

            //Gerar arquivo de registro com os registros na tabela RegistroPafEcf            
            Task<IEnumerable<string>> linhas = _service.Canal<IGeradorArquivoRegistrosPafEcfModuleService, Task<IEnumerable<string>>>(x =>
            {
                // Returns a Task that is only consumed through linhas.Result below. That call
                // blocks this thread and wraps any failure in an AggregateException.
                return x.ObterLinhasParaGeracaoDoArquivoAsync(parametros);
            });

            // The text file goes under the application base directory in Fiscal, a folder separate
            // from the Pendente folder used for zips.
            var diretorioAssinatura = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");

            //Gerar arquivo de registro com a assinatura
            string nomeArquivoGerado = TxtFile.Criar()
                .ComConteudo(linhas.Result)
                .ComNomeArquivo(nomeArquivo)
                .ComDiretorioArquivo(diretorioAssinatura)
                .Build()
                .Gerar();

            // Gerar returns the generated file name, and joining it to the folder gives the full
            // path used for signing and compression.
            string diretorioArquivoGerado = System.IO.Path.Combine(diretorioAssinatura, nomeArquivoGerado);

            //Assinar arquivo de registro com a chave privada
            string assinatura = Assinaturas.CalcularAssinaturaPafecfArquivo(Hash.RetornarChavePrivadaInformacaoDecifrada(), diretorioArquivoGerado);
            // The signature is computed over the finished file and then added to it, so nothing
            // may be written to the file afterward. Compression comes after signing, so the zip
            // contains the signed file.
            Assinaturas.AdicionarAssinaturaPafEcfArquivo(assinatura, diretorioArquivoGerado);

            // The complete variant is never zipped. Otherwise, zipping depends on whether the
            // logged company's state requires transmission.
            if (!completo && Otus.Infraestrutura.Models.DadosSistema.UFEmpresaLogada.DeveTransmitirArquivoRegistrosPafEcfRequisitoLXI())
            {
                CompactarArquivoRegistrosPafEcf(diretorioArquivoGerado, nomeArquivo);
            }

            // Shown whether or not a zip was made, with the path of the text file.
            DialogoFactory.MostrarDialogoConfirma($"Arquivo {diretorioArquivoGerado} gerado com sucesso.", false, System.Windows.HorizontalAlignment.Center);
        }


        /// <summary>
        /// Zips the signed text file into the Pendente folder, where the two methods below pick it
        /// up. sequencialMaximo is passed through unchanged to CompactarArquivos.
        /// </summary>
        private void CompactarArquivoRegistrosPafEcf(string diretorioArquivo, string nomeArquivo)
        {
            var sequencialMaximo = 10000000;

            var diretorioFiscal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", "Arquivos Requisito XXVI", "Pendente");

            // Example: a name such as ABC.txt becomes ABC.zip.
            var nomeArquivoCompactado = nomeArquivo.Replace("txt", "zip");

            HelperCompressao.CompactarArquivos(@Path.Combine(diretorioFiscal, nomeArquivoCompactado), new[] { diretorioArquivo }, sequencialMaximo);
        }
        /// <summary>
        /// Only informs. It counts pending files and shows a warning when there is at least one,
        /// without moving anything.
        /// </summary>
        public void VerificarTransmissaoRegistrosPafEcf()
        {
            IEnumerable<string> arquivos = ObterArquivosPendentes();

            if (!arquivos.Any()) return;

            DialogoFactory.MostrarDialogoConfirma(
                $"HÁ {arquivos.Count()} ARQUIVOS REQUISITO XXVI PENDENTES DE TRANSMISSÃO AO FISCO. " +
                $"O CONTRIBUINTE PODE GERAR A REMESSA ATRAVÉS DO MENU FISCAL POR MEIO DO COMANDO 'TRANSMITIR ARQUIVOS REQUISITO XXVI'.",
                false,
                System.Windows.HorizontalAlignment.Center);
        }

        /// <summary>
        /// Creates the Pendente folder if missing, so the listing returns an empty array instead of
        /// throwing. Every file there counts, not only zips, and subfolders are not searched.
        /// </summary>
        private IEnumerable<string> ObterArquivosPendentes()
        {
            string diretorioArquivosPendentes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", "Arquivos Requisito XXVI", "Pendente");

            VerificarDiretorio(diretorioArquivosPendentes);

            return Directory.GetFiles(diretorioArquivosPendentes);
        }

        private void VerificarDiretorio(string diretorio)
        {
            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }
        }

        /// <summary>
        /// Moves every pending file into a new Remessa subfolder named from the current time to the
        /// second, which empties Pendente. With no pending files, it only shows a message.
        /// </summary>
        public void GerarArquivosRemessaRegistrosPafEcf()
        {
            IEnumerable<string> arquivos = ObterArquivosPendentes();

            if (!arquivos.Any())
            {
                DialogoFactory.MostrarDialogoConfirma($"Nenhum arquivo pendente.", false, System.Windows.HorizontalAlignment.Center);
                return;
            }

            // The format is day, month, year, underscore, hours, minutes, seconds, so batches made
            // in different seconds never share a folder.
            string diretorioRemessas = String.Concat(DateTime.Now.ToString("ddMMyyyy_HHmmss"));

            string diretorioArquivosRemessa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", "Arquivos Requisito XXVI", "Remessa", diretorioRemessas);

            VerificarDiretorio(diretorioArquivosRemessa);

            foreach (var arquivo in arquivos)
            {
                var nomeArquivo = Path.GetFileName(arquivo);

                // Moving takes the file out of Pendente, so a later
                // VerificarTransmissaoRegistrosPafEcf no longer counts it. A failure partway
                // through leaves the earlier files already moved.
                System.IO.File.Move(arquivo, Path.Combine(diretorioArquivosRemessa, nomeArquivo));
            }

            DialogoFactory.MostrarDialogoConfirma($"Arquivos da remessa gerados com sucesso em {diretorioArquivosRemessa}.", false, System.Windows.HorizontalAlignment.Center);
        }
    }
}
