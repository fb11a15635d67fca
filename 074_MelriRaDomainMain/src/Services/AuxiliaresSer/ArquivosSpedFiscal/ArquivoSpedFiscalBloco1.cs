/*
 * Builds Block 1 of a SPED Fiscal file from data handed in at construction: export declarations
 * with their outgoing electronic invoices, fuel-movement book (LMC) pages with per-tank figures,
 * and further record groups. Callers get an instance through Init and then call CriarBloco1.
 * CriarBloco1 always creates record 1001 first, then either fills the detail records or skips
 * them, depending on the EscriturarBloco1 parameter. Each builder writes into the spedFiscal
 * object passed along the chain. Some builders also add products and participants to Block 0.
 * Record 1010's indicator flags are read from the counts of records already added, so it is built
 * after the detail builders and is followed by record 1990.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {
        /// <summary>
        /// Per-instance inputs set once by the constructor and only read afterwards. Each builder
        /// below walks one of these collections to produce its records.
        /// </summary>
        private readonly List<DeclaracaoExportacao> _declaracoesExportacao;
        private readonly IEnumerable<Movimentacao> _movimentacoes;
        private readonly IEnumerable<Folha> _folhasLmc;
        private readonly IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> _descontinuidadesEncerrante;
        private readonly IEnumerable<Tanque> _tanques;
        /// <summary>
        /// The 1923 lists are created once by the static constructor and are readonly, so every
        /// instance of the class shares the same two lists.
        /// </summary>
        private static readonly IList<IRegistro1923> Registros1923;
        private static readonly IList<IRegistro1923> Registros1923Limpos;
        /// <summary>
        /// These static fields are overwritten by every instance constructor, so all instances see
        /// the dependencies of whichever instance was constructed last.
        /// </summary>
        private static IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        private static IRepositoryRead<Conta> _contaRepositoryRead;
        private static List<ProdutoServicoEmpresa> _produtosServicosEmpresa;

        /// <summary>
        /// The constructor is private, so instances are created only through Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ArquivoSpedFiscalBloco1(List<DeclaracaoExportacao> declaracoesExportacao,
                                                IEnumerable<Movimentacao> movimentacoes,
                                                IEnumerable<Folha> folhasLmc,
                                                IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesEncerrante,
                                                IEnumerable<Tanque> tanques,
                                                IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead,
                                                IRepositoryRead<Conta> contaRepositoryRead,
                                                List<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // The constructor stores the references as given. It does not check for null, and it
            // does not copy any collection.
            _movimentacoes = movimentacoes;
            _folhasLmc = folhasLmc;
            _descontinuidadesEncerrante = descontinuidadesEncerrante;
            _tanques = tanques;
            _declaracoesExportacao = declaracoesExportacao;
            // The two repositories and the product list are assigned to static fields, replacing
            // whatever an earlier construction stored there.
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _produtosServicosEmpresa = produtosServicosEmpresa;
        }

        /// <summary>
        /// The static constructor runs once per type, before the first instance constructor. It
        /// starts both 1923 lists empty and leaves the product list null until an instance supplies
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ArquivoSpedFiscalBloco1()
        {
            Registros1923 = new List<IRegistro1923>();
            Registros1923Limpos = new List<IRegistro1923>();
            _produtosServicosEmpresa = null;
        }

        /// <summary>
        /// Init is a static factory that passes every argument unchanged to the private
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBloco1 Init(List<DeclaracaoExportacao> declaracoesExportacao,
                                                IEnumerable<Movimentacao> movimentacoes,
                                                IEnumerable<Folha> folhasLmc,
                                                IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesEncerrante,
                                                IEnumerable<Tanque> tanques,
                                                IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead,
                                                IRepositoryRead<Conta> contaRepositoryRead,
                                                List<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            return new ArquivoSpedFiscalBloco1(declaracoesExportacao, movimentacoes, folhasLmc, descontinuidadesEncerrante, tanques, recebimentoRepositoryRead, contaRepositoryRead, produtosServicosEmpresa);
        }

        /// <summary>
        /// CriarBloco1 returns the same instance so the call can be chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoSpedFiscalBloco1 CriarBloco1(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Record 1001 is created in both branches, because 1010 and the detail records are
            // reached through spedFiscal.Arquivo.Versao.Bloco1.Registro1001.
            spedFiscal.Arquivo.Versao.Bloco1.CriarRegistro1001();
            // When EscriturarBloco1 is false, none of the detail builders run. The 1010 flags then
            // reflect only what Registro1001 already holds.
            if (parametros.EscriturarBloco1)
                this.PreencherBloco1(parametros, spedFiscal);
            else
            {
                // Even without detail records, the indicator record 1010 and the block terminator
                // 1990 are still written.
                this.CriarRegistro1010(spedFiscal);
                spedFiscal.Arquivo.Versao.Bloco1.CriarRegistro1990();
            }

            return this;
        }

        /// <summary>
        /// The detail builders run first, in this order. CriarRegistro1010 comes after them because
        /// it reads the counts of the 1100, 1300, 1600 and 1601 collections, and 1990 closes the
        /// block last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherBloco1(ParametrosArquivoSpedFiscal parametrosArquivo, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            this.CriarRegistro1100(parametrosArquivo, spedFiscal);
            this.CriarRegistro1300(spedFiscal);
            this.CriarRegistro1600(spedFiscal, parametrosArquivo);
            this.CriarRegistro1601(spedFiscal, parametrosArquivo);
            this.CriarRegistro1900(spedFiscal, parametrosArquivo);
            this.CriarRegistro1923(spedFiscal, parametrosArquivo);
            this.CriarRegistro1500(spedFiscal, parametrosArquivo);

            this.CriarRegistro1010(spedFiscal);
            spedFiscal.Arquivo.Versao.Bloco1.CriarRegistro1990();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro1010(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1010();
            // IND_EXP is "S" when at least one 1100 export record was added, otherwise "N". For
            // example, two declarations give a count of 2, which yields "S".
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_EXP = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1100.Count > 0 ? "S" : "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_CCRF = "N";
            // IND_COMB follows the number of 1300 fuel records. So one LMC page produces "S", and
            // an empty _folhasLmc produces "N".
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_COMB = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1300.Count > 0 ? "S" : "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_USINA = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_VA = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_EE = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_CART = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1600.Count > 0 ? "S" : "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_CART = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1601.Count > 0 ? "S" : "N";
            // The indicators set to the constant "N" are not derived from any data in this class.
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_FORM = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_AER = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_GIAF1 = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_GIAF2 = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_GIAF3 = "N";
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1010.IND_GIAF4 = "N";
        }

        /// <summary>
        /// Each declaration yields one 1100 record. That record is filled, receives its 1105
        /// children, and is only then added to Registro1001.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro1100(ParametrosArquivoSpedFiscal parametrosArquivo, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var declaracaoExportacao in _declaracoesExportacao)
            {
                var registro1100 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1100();
                // The document type is DDE only when TipoDocumentoExportacao is a
                // TipoDeclaracaoExportacao. Any other type is reported as DDR.
                registro1100.IND_DOC = declaracaoExportacao.TipoDocumentoExportacao.Is<TipoDeclaracaoExportacao>() ?
                                            DocumentoExportacao.DDE :
                                            DocumentoExportacao.DDR;

                registro1100.NRO_DE = declaracaoExportacao.Numero;
                registro1100.DT_DE = declaracaoExportacao.Data;

                // Natureza is Direta only for the Direta type. Every other type falls to Indireta.
                registro1100.NAT_EXP = declaracaoExportacao.TipoNaturezaExportacao.Is<Direta>() ?
                                            NaturezaExportacao.Direta :
                                            NaturezaExportacao.Indireta;

                registro1100.NRO_RE = declaracaoExportacao.NumeroRegistro;
                registro1100.DT_RE = declaracaoExportacao.DataRegistro;
                registro1100.CHC_EMB = declaracaoExportacao.NumeroConhecimentoEmbarque;
                registro1100.DT_CHC = declaracaoExportacao.DataConhecimentoEmbarque;
                registro1100.DT_AVB = declaracaoExportacao.DataAverbacao;
                registro1100.TP_CHC = declaracaoExportacao.TipoConhecimentoEmbarque.Tipo;
                // The country is written as its Bacen code, not its name.
                registro1100.PAIS = declaracaoExportacao.Pais.CodigoBacen;

                // Children are attached before AdicionarRegistro1100, so the record is complete
                // when it joins the collection.
                CriarRegistro1105(declaracaoExportacao, registro1100, parametrosArquivo, spedFiscal);

                spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1100(registro1100);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro1105(DeclaracaoExportacao declaracaoExportacao, IRegistro1100 registro1100,
            ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // One 1105 record is produced per fiscal-document item of each outgoing invoice in the
            // declaration. Items that are not IItemDocumentoFiscal are skipped by OfType.
            foreach (var notaFiscalEletronicaSaidaExportacao in declaracaoExportacao.NotasFiscaisEletronicasSaidaExportacao)
            {
                foreach (var itemDocumentoFiscal in notaFiscalEletronicaSaidaExportacao.Itens.OfType<IItemDocumentoFiscal>())
                {
                    // The item is first registered in Block 0 (record 0200). The cost center comes
                    // from the last history entry of the invoice's first installment. The
                    // null-conditional chain passes null if the payment, installments, first
                    // installment, history or last entry is missing.
                    ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(itemDocumentoFiscal, parametros, spedFiscal, notaFiscalEletronicaSaidaExportacao.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.Historico?.LastOrDefault()?.CentroCusto);



                    // The 1105 record is created from the parent 1100 and added back to it at the
                    // end of the loop body.
                    var registro1105 = registro1100.CriarRegistro1105();

                    registro1105.COD_MOD = notaFiscalEletronicaSaidaExportacao.Modelo.Modelo;
                    registro1105.SERIE = notaFiscalEletronicaSaidaExportacao.Serie;
                    registro1105.CHV_NFE = notaFiscalEletronicaSaidaExportacao.ChaveAcesso;
                    registro1105.NUM_DOC = notaFiscalEletronicaSaidaExportacao.Numero;
                    registro1105.DT_DOC = notaFiscalEletronicaSaidaExportacao.ObterDataEfetivacao();
                    // COD_ITEM uses the product's internal code. It is converted with
                    // ToStringOrEmpty, so it should match the code written to record 0200.
                    registro1105.COD_ITEM = itemDocumentoFiscal.ProdutoServico.CodigoInterno.ToStringOrEmpty();

                    // Only direct exports get a 1110 child. For those, the invoice's participant
                    // is also registered in Block 0 (record 0150), so that COD_PART can refer to
                    // it.
                    if (declaracaoExportacao.TipoNaturezaExportacao.Is<Direta>())
                    {
                        ArquivoSpedFiscalBloco0.CriarRegistro0150(notaFiscalEletronicaSaidaExportacao, spedFiscal);

                        var registro1110 = registro1105.CriarRegistro1110();

                        registro1110.COD_PART = notaFiscalEletronicaSaidaExportacao.Pessoa.PessoaReferencia.ToStringOrEmpty();
                        // The document identification fields are copied from the 1105 just filled,
                        // so both records describe the same invoice. NR_MEMO takes the
                        // declaration's registration number.
                        registro1110.COD_MOD = registro1105.COD_MOD;
                        registro1110.SER = registro1105.SERIE;
                        registro1110.NUM_DOC = registro1105.NUM_DOC;
                        registro1110.DT_DOC = registro1105.DT_DOC;
                        registro1110.CHV_NFE = registro1105.CHV_NFE;
                        registro1110.NR_MEMO = declaracaoExportacao.NumeroRegistro;
                        registro1110.QTD = itemDocumentoFiscal.Quantidade;
                        registro1110.UNID = itemDocumentoFiscal.ProdutoServico.UnidadeMedida.Sigla;

                        registro1105.AdicionarRegistro1110(registro1110);
                    }

                    registro1100.AdicionarRegistro1105(registro1105);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro1300(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Each LMC page becomes one 1300 record, with one 1310 child per tank on that page.
            foreach (var folha in _folhasLmc)
            {
                var registro1300 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1300();
                registro1300.COD_ITEM = folha.CodigoInternoCombustivel;
                registro1300.DT_FECH = folha.Data;
                registro1300.ESTQ_ABERT = folha.EstoqueAbertura;
                registro1300.VOL_ENTR = folha.VolumeRecebido;
                registro1300.VOL_DISP = folha.VolumeDisponivel;
                registro1300.VOL_SAIDAS = folha.VolumeSaida;
                // The signed PerdasGanhos value is split in two. For example, -12 gives
                // VAL_AJ_PERDA = -12 and VAL_AJ_GANHO = 0, while 8 gives 0 and 8. Zero fills both
                // with 0.
                registro1300.VAL_AJ_PERDA = folha.PerdasGanhos < 0 ? folha.PerdasGanhos : 0;
                registro1300.VAL_AJ_GANHO = folha.PerdasGanhos > 0 ? folha.PerdasGanhos : 0;
                registro1300.ESTQ_ESCR = folha.EstoqueEscritural;
                registro1300.FECH_FISICO = folha.EstoqueFechamento;

                foreach (var tanque in folha.Tanques)
                {
                    this.CriarRegistro1310(registro1300, tanque, folha);
                }
                // The 1300 record is added only after all its 1310 children have been created.
                spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1300(registro1300);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro1310(IRegistro1300 registro1300, TanqueLmc tanque, Folha folha)
        {
            // The nozzles are filtered to those tied to this tank. The list is materialized once
            // because it is used twice: for the calibration sum and again for the 1320 records.
            var bicos = folha.Bicos.Where(bico => bico.Tanque.Is(tanque.tanque)).ToListEmptyWhenNull();
            var registro1310 = registro1300.CriarRegistro1310();
            // NUM_TANQUE takes the tank's internal code, while Ati below is built from
            // NumeroTanque.
            registro1310.NUM_TANQUE = tanque.tanque.CodigoInterno;
            registro1310.ESTQ_ABERT = tanque.EstoqueAbertura;
            registro1310.VOL_ENTR = tanque.VolumeRecebido;
            registro1310.VOL_DISP = tanque.VolumeDisponivel;
            registro1310.VOL_SAIDAS = tanque.VolumeSaida;
            registro1310.FISICO_ANTERIOR = tanque.EstoqueFechamentoAnterior;
            registro1310.FISICO_ATUAL = tanque.EstoqueFechamento;
            // AFERICAO is the total calibration quantity over this tank's nozzles. It is 0 when no
            // nozzle matches.
            registro1310.AFERICAO = bicos.Sum(x => x.QuantidadeAferida);
            // For example, with current stock 900, previous 1000, outputs 300, calibration 20 and
            // receipts 200, the value is 900 - 1000 + 300 - 20 - 200 = -20.
            registro1310.ESCRITURAL = registro1310.FISICO_ATUAL - registro1310.FISICO_ANTERIOR + registro1310.VOL_SAIDAS - registro1310.AFERICAO - registro1310.VOL_ENTR;
            // Only a positive ESCRITURAL feeds the adjustments. The -20 example gives AJUSTE 0 and
            // AJUSTE_PERDA 0. A value of 15 would give AJUSTE 15 and AJUSTE_PERDA -15.
            registro1310.AJUSTE = registro1310.ESCRITURAL > 0 ? registro1310.ESCRITURAL : 0;
            registro1310.AJUSTE_PERDA = -(registro1310.ESCRITURAL > 0 ? registro1310.ESCRITURAL : 0);
            registro1310.Ati = new Ati(tanque.tanque.NumeroTanque);

            registro1300.AdicionarRegistro1310(registro1310);

            // The 1320 records are built under this 1310 from the same filtered nozzle list. This
            // happens after the 1310 record has already been added to its parent.
            this.CriarRegistro1320(registro1310, bicos);
        }
    }
}
