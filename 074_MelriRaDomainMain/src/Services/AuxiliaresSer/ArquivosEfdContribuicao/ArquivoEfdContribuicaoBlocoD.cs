/*
 * Builds block D of an EFD-Contribuições file inside the given ArquivoFactory, using the
 * movements, CTRC movements and CT-e documents passed to Init or the constructor. CriarBlocoD
 * opens the block with D001, adds one D010 for each issuing company found in the movements and the
 * CT-e list, and then closes the block with D990. Under each D010 it adds D100 records with
 * D101/D105 children from CTRC movements, D200 summaries grouped from CT-e, and D500 records with
 * D501/D505 children from telecommunication and communication invoices. The movement list is held
 * in a static field shared by every instance, so the last constructor call decides what every
 * instance reads. Block 0 receives 0140 and 0500 data along the way through
 * ArquivoEfdContribuicaoBloco0.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{

    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
    using System.Collections.Generic;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using System;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MongoDB.Bson;

    /// <summary>
    /// Create it with Init or the four-argument constructor, then call CriarBlocoD with the file
    /// parameters and the factory that receives the records.
    /// </summary>
    public class ArquivoEfdContribuicaoBlocoD 
    {
        /// <summary>
        /// Being static, this field is shared by every instance and thread. Each call of the
        /// four-argument constructor or Init replaces it, the parameterless constructor leaves it
        /// as it is, and LimparMovimentacoes sets it to null. CriarRegistroD010 and
        /// CriarRegistroD030 read it, so it must be set when CriarBlocoD runs.
        /// </summary>
        private static IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> _movimentacoes;
        /// <summary>
        /// CriarRegistroD020 turns these into D100 records, picking each company's entries through
        /// EmpresaReferencia.
        /// </summary>
        private readonly IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs.MovimentacaoCtrc> _movimentacoesCtrc;
        /// <summary>
        /// The companies on these CT-e give D010 entries, and CriarRegistroD100 summarises the CT-e
        /// themselves into D200 records.
        /// </summary>
        private readonly IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> _conhecimentosTransporteEletronico;
        private readonly IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> _produtoServicoEmpresas;

        /// <summary>
        /// Stores the sequences by reference, without checking them for null. Each LINQ pass below
        /// enumerates them again, so a lazy query is re-run every time. Because the movements go to
        /// the static field, building a second instance changes what this one reads.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ArquivoEfdContribuicaoBlocoD(
            IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> movimentacoes
            , IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs.MovimentacaoCtrc> movimentacoesCtrc
            , IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> conhecimentosTransporteEletronico
            , IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtoServicoEmpresas
        )
        {
            _movimentacoes = movimentacoes;
            this._movimentacoesCtrc = movimentacoesCtrc;
            this._conhecimentosTransporteEletronico = conhecimentosTransporteEletronico;
            this._produtoServicoEmpresas = produtoServicoEmpresas;
        }

        /// <summary>
        /// Leaves every instance sequence null and does not touch the static movement list.
        /// CriarBlocoD on such an instance throws ArgumentNullException when CriarRegistroD010
        /// groups the null CT-e list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ArquivoEfdContribuicaoBlocoD()
        {
        }

        /// <summary>
        /// Clears the movement list for every instance at once. A later CriarBlocoD throws in
        /// CriarRegistroD010 unless a constructor or Init has set the list again.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LimparMovimentacoes()
        {
            _movimentacoes = null;
        }

        /// <summary>
        /// Factory form of the four-argument constructor, with the same effect on the shared static
        /// movement list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ArquivoEfdContribuicaoBlocoD Init(
            IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> movimentacoes
            , IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs.MovimentacaoCtrc> movimentacoesCtrc
            , IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> conhecimentosTransporteEletronico
            , IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtoServicoEmpresas
        )
        {
            return new ArquivoEfdContribuicaoBlocoD(
                movimentacoes
                , movimentacoesCtrc
                , conhecimentosTransporteEletronico
                , produtoServicoEmpresas
            );
        }

        /// <summary>
        /// Appends D001 with everything under it, then D990, to the file's block D. The order
        /// matters because D990 closes the block. Returns this instance so calls can be chained.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ArquivoEfdContribuicaoBlocoD CriarBlocoD(
                ParametrosArquivoEfdContribuicao parametros
            , ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao
        )
        {
            this.CriarRegistroD001(parametros, efdContribuicao);
            this.CriarRegistroD990(efdContribuicao);
            return this;
        }

        /// <summary>
        /// D001 has to exist first, because CriarRegistroD010 reaches it through
        /// BlocoD.RegistroD001 to create and attach each D010.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD001(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoD.CriarRegistroD001();

            this.CriarRegistroD010(parametros, efdContribuicao);
        }

        /// <summary>
        /// Writes one D010 for each distinct pair of PessoaReferencia and CpfCnpj taken from both
        /// the movements and the CT-e list. Each D010 gets its D100, D200 and D500 children before
        /// it is attached to D001.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD010(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Anonymous-type keys compare by value, so this gives one entry per company and CNPJ
            // pair. For example, three movements of company A give a single entry.
            var emitentesDocumentoFiscalPrincipal = _movimentacoes.GroupBy(x => new { x.Empresa.PessoaReferencia, x.Empresa.CpfCnpj }).Select(x => new EmpresaBlocoD { Cnpj = x.Key.CpfCnpj, PessoaReferencia = x.Key.PessoaReferencia }).ToListEmptyWhenNull();

            // CT-e companies are reduced the same way, joined with the movement companies and
            // grouped again, so a company in both lists yields one D010. For example, A with two
            // movements and five CT-e gives 1 + 1 entries, which regroup into one.
            var emitentes = this._conhecimentosTransporteEletronico.GroupBy(x => new { x.Empresa.PessoaReferencia, x.Empresa.CpfCnpj }).Select(x => new EmpresaBlocoD { Cnpj = x.Key.CpfCnpj, PessoaReferencia = x.Key.PessoaReferencia }).ToListEmptyWhenNull().Concat(emitentesDocumentoFiscalPrincipal).ToListEmptyWhenNull().GroupBy(g => new { g.Cnpj, g.PessoaReferencia });

            foreach (var emitente in emitentes)
            {
                // The D010 is created from D001 here but only attached at the end of the loop,
                // after its children are filled.
                var registroD010 = efdContribuicao.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD010();

                registroD010.CNPJ = emitente.Key.Cnpj;

                // Passes the Empresa of the company's first movement. A company found only among
                // CT-e gets null, and CriarRegistroD020 then adds nothing. This call writes D100
                // records.
                this.CriarRegistroD020(efdContribuicao, _movimentacoes.FirstOrDefault(x => x.Empresa.PessoaReferencia.Equals(emitente.Key.PessoaReferencia))?.Empresa, parametros, registroD010);
                // Does the same lookup in the CT-e list, so a company with movements but no CT-e
                // gets null and no D200. This call writes the D200 summaries.
                this.CriarRegistroD100(registroD010, this._conhecimentosTransporteEletronico.FirstOrDefault(x => x.Empresa.PessoaReferencia.Equals(emitente.Key.PessoaReferencia))?.Empresa);
                // Matches documents by PessoaReferencia alone and writes D500 records with their
                // D501 and D505 children.
                this.CriarRegistroD030(efdContribuicao, emitente.Key.PessoaReferencia, parametros, registroD010);

                efdContribuicao.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD010(registroD010);
            }
        }

        /// <summary>
        /// Writes one D100, with one D101 and one D105, for each CTRC movement of the company whose
        /// model is a transport document type. How many fields get filled depends on the movement's
        /// Situacao.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD020(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, PessoaHistorico emitente, ParametrosArquivoEfdContribuicao parametros, IRegistroD010 registroD010)
        {
            // Null arrives from CriarRegistroD010 when the company has no movement.
            if (emitente.IsNull())
            {
                return;
            }

            // Under monophasic non-cumulative incidence, no D100 is written for any company.
            if (parametros.IndicadorDeIncidenciaTributaria == IndicadorDeIncidenciaTributaria.IncidenciaNaoCumulativaMonofasica)
            {
                return;
            }

            // Only movements pass whose EmpresaReferencia equals the company's PessoaReferencia
            // and whose Modelo is one of the ten transport model types listed.
            foreach (var ctrc in this._movimentacoesCtrc
                                            .Where(a => a.EmpresaReferencia == emitente.PessoaReferencia && (a.Modelo.Is<NotaFiscalServicoTransporte>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteFerroviarioCargas>()
                                                                                                               || a.Modelo.Is<ConhecimentoAereo>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteCargasAvulso>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteEletronicoOutrosServicos>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteEletronico>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteMultimodalCargas>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteRodoviarioCargas>()
                                                                                                               || a.Modelo.Is<NotaFiscalTransporteFerroviarioCargas>()
                                                                                                               || a.Modelo.Is<ConhecimentoTransporteAquaviarioCargas>()))
                                            .ToListEmptyWhenNull())
            {
                var registroD100 = registroD010.CriarRegistroD100();

                // The operation and issuer indicators are the same for every record written here.
                registroD100.IND_OPER = TipoDeOperacao.Saida;
                registroD100.IND_EMIT = EmitenteDoDocumentoFiscal.ProprioEmitente;
                registroD100.COD_MOD = ctrc.Modelo.Modelo;
                registroD100.COD_SIT = CriarCodSit(ctrc);
                registroD100.SER = ctrc.Serie;
                registroD100.SUB = ctrc.Subserie;
                registroD100.NUM_DOC = ctrc.Numero;

                // An Inutilizado document carries only the identification fields above. Its key,
                // date, values and D101/D105 children stay unset.
                if (ctrc.Situacao == SituacaoCtrc.Inutilizado)
                {
                    registroD010.AdicionarRegistroD100(registroD100);
                    continue;
                }

                registroD100.CHV_CTE = ctrc.ChaveCTe;

                // Cancelled, late-cancelled and denied documents also get the CT-e key, but still
                // no date, values or children.
                if (ctrc.Situacao == SituacaoCtrc.Cancelado
                    || ctrc.Situacao == SituacaoCtrc.CanceladoExtemporaneo
                    || ctrc.Situacao == SituacaoCtrc.Denegado)
                {
                    registroD010.AdicionarRegistroD100(registroD100);
                    continue;
                }

                registroD100.DT_DOC = ctrc.DataEmissao;

                // Block 0 builds its 0140 data from this movement and company. Only documents that
                // reach this point trigger that call.
                MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao.ArquivoEfdContribuicaoBloco0.CriarRegistro0140(ctrc, emitente, efdContribuicao, parametros);

                // COD_PART is the issuer's PessoaReferencia as text.
                registroD100.COD_PART = ctrc.Emissor.PessoaReferencia.ToStringOrEmpty();
                registroD100.DT_A_P = ctrc.DataUtilizacao;
                registroD100.TP_CTe = ctrc.TipoCte;
                // The referenced CT-e key is set only for complementary and late complementary
                // documents.
                if (ctrc.Situacao == SituacaoCtrc.Complementar || ctrc.Situacao == SituacaoCtrc.ComplementarExtemporaneo)
                {
                    registroD100.CHV_CTE_REF = ctrc.ChaveCTeReferenciada;
                }
                registroD100.VL_DOC = ctrc.Total;

                registroD100.VL_DESC = ctrc.TotalDesconto;
                registroD100.VL_SERV = ctrc.TotalServico;
                // The ICMS base and value come from Percentual when it converts to
                // IPercentualTributado. Otherwise both are zero.
                registroD100.VL_BC_ICMS = ctrc.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero;
                registroD100.VL_ICMS = ctrc.Percentual.To<IPercentualTributado>()?.Valor ?? decimal.Zero;

                registroD100.VL_NT = ctrc.TotalIsento;
                registroD100.IND_FRT = ctrc.ModalidadeFrete.ModalidadeEscrituracaoFiscal;
                registroD100.COD_CTA = ctrc.CodigoContabil;

                // The PIS (D101) and COFINS (D105) children are added before the D100 itself is
                // attached.
                this.CriarRegistroD101(ctrc, registroD100);

                this.CriarRegistroD105(ctrc, registroD100);
                // For every D100 that gets this far, the accounting code is also passed to block 0
                // for its 0500 record.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0500(ctrc.CodigoContabil);
                registroD010.AdicionarRegistroD100(registroD100);
            }
        }

        /// <summary>
        /// Maps the CTRC situation to the document-situation code, and any value without a case
        /// falls through to DocumentoRegular. For example, CanceladoExtemporaneo gives
        /// DocumentoCanceladoExtemporaneo. The argument is cast to MovimentacaoCtrc, so any other
        /// object type throws InvalidCastException.
        /// </summary>
        private static SituacaoDoDocumentoFiscal CriarCodSit(object modelo)
        {
            switch (((MovimentacaoCtrc)modelo).Situacao)
            {
                case SituacaoCtrc.RegularExtemporaneo:
                    return SituacaoDoDocumentoFiscal.DocumentoRegularExtemporaneo;
                case SituacaoCtrc.Cancelado:
                    return SituacaoDoDocumentoFiscal.DocumentoCancelado;
                case SituacaoCtrc.CanceladoExtemporaneo:
                    return SituacaoDoDocumentoFiscal.DocumentoCanceladoExtemporaneo;
                case SituacaoCtrc.Denegado:
                    return SituacaoDoDocumentoFiscal.DocumentoDenegado;
                case SituacaoCtrc.Inutilizado:
                    return SituacaoDoDocumentoFiscal.DocumentoInutilizado;
                case SituacaoCtrc.Complementar:
                    return SituacaoDoDocumentoFiscal.DocumentoComplementar;
                case SituacaoCtrc.ComplementarExtemporaneo:
                    return SituacaoDoDocumentoFiscal.DocumentoComplementarExtemporaneo;
                case SituacaoCtrc.RegimeEspecial:
                    return SituacaoDoDocumentoFiscal.DocumentoRegimeEspecial;
            }

            return SituacaoDoDocumentoFiscal.DocumentoRegular;
        }

        /// <summary>
        /// Adds exactly one D101 to the D100. It uses the movement's totals, not per-item data.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD101(MovimentacaoCtrc ctrc, IRegistroD100 registroD100)
        {
            var registroD101 = registroD100.CriarRegistroD101();

            // The freight nature and the credit-base nature are fixed for every CTRC.
            registroD101.IND_NAT_FRT = NaturezaFrete.DemaisOperacoes;
            registroD101.VL_ITEM = ctrc.TotalItens;
            registroD101.CST_PIS = ctrc.Pis.CstPISCOFINS.Codigo;

            // Base, rate and value are read only when Pis converts to IPISCOFINSTributado.
            // Otherwise all three are zero, while the CST still comes from CstPISCOFINS.
            registroD101.VL_BC_PIS = ctrc.Pis.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? Decimal.Zero;
            registroD101.ALIQ_PIS = ctrc.Pis.To<IPISCOFINSTributado>()?.Percentual ?? Decimal.Zero;
            registroD101.NAT_BC_CRED = CodigoBaseCalculoCredito.TransporteCargas;
            registroD101.VL_PIS = ctrc.Pis.To<IPISCOFINSTributado>()?.Valor ?? Decimal.Zero;
            registroD101.COD_CTA = ctrc.CodigoContabil;

            registroD100.AdicionarRegistroD101(registroD101);
        }

        /// <summary>
        /// COFINS counterpart of CriarRegistroD101. It adds one D105 per D100, with the same fixed
        /// natures and the same zero fallback when Cofins does not convert to IPISCOFINSTributado.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD105(MovimentacaoCtrc ctrc, IRegistroD100 registroD100)
        {
            var registroD105 = registroD100.CriarRegistroD105();

            registroD105.IND_NAT_FRT = NaturezaFrete.DemaisOperacoes;
            registroD105.VL_ITEM = ctrc.TotalItens;

            registroD105.CST_COFINS = ctrc.Cofins.CstPISCOFINS.Codigo;

            registroD105.VL_BC_COFINS = ctrc.Cofins.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? Decimal.Zero;
            registroD105.ALIQ_COFINS = ctrc.Cofins.To<IPISCOFINSTributado>()?.Percentual ?? Decimal.Zero;
            registroD105.NAT_BC_CRED = CodigoBaseCalculoCredito.TransporteCargas;
            registroD105.VL_COFINS = ctrc.Cofins.To<IPISCOFINSTributado>()?.Valor ?? Decimal.Zero;
            registroD105.COD_CTA = ctrc.CodigoContabil;

            registroD100.AdicionarRegistroD105(registroD105);
        }

        /// <summary>
        /// Summarises the company's CT-e into D200 records, one for each combination of CFOP code,
        /// emission date, series and isOutrosServicos.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD100(IRegistroD010 registroD010, PessoaHistorico emitente)
        {
            // Null arrives when the company appears only in the movements list.
            if (emitente.IsNull())
            {
                return;
            }

            var ctes = this._conhecimentosTransporteEletronico.Where(x => x.Empresa.PessoaReferencia.Equals(emitente.PessoaReferencia)).ToList();

            // DataHoraEmissao.Date drops the time, so CT-e from the same day share a group. For
            // example, numbers 10 and 12 with service values 100 and 50 and amounts to receive 90
            // and 50 give NUM_DOC_INI 10, NUM_DOC_FIN 12, VL_DOC 150 and VL_DESC 10. Numbers
            // between the minimum and maximum are not checked.
            var registroD200List = ctes
                                         .GroupBy(x => new { x.OperacaoFiscal.Cfop.Codigo, x.DataHoraEmissao.Date, x.Serie, x.isOutrosServicos })
                                         .Select(key =>
                                         new
                                         {
                                             cfop = key.Key.Codigo,
                                             DataHoraEmissao = key.Key.Date,
                                             serie = key.Key.Serie,
                                             isOutrosServicos = key.Key.isOutrosServicos,
                                             numDocInicial = key.Min(x => x.Numero),
                                             numDocFinal = key.Max(x => x.Numero),
                                             valorPrestacaoServico = key.Sum(x => x.ValorPrestacaoServico),
                                             valorDesconto = key.Sum(c => c.ValorPrestacaoServico - c.ValorReceber)
                                         }).ToArray();


            foreach (var item in registroD200List)
            {
                var registroD200 = registroD010.CriarRegistroD200();

                // Only a true flag gives "67"; any other value gives "57".
                registroD200.COD_MOD = item.isOutrosServicos == true ? "67" : "57";
                // Every D200 is written as regular, without consulting the situation of the CT-e.
                registroD200.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular;
                registroD200.SER = item.serie;
                registroD200.NUM_DOC_INI = item.numDocInicial;
                registroD200.NUM_DOC_FIN = item.numDocFinal;
                registroD200.CFOP = item.cfop;
                registroD200.DT_REF = item.DataHoraEmissao;
                registroD200.VL_DOC = item.valorPrestacaoServico;
                registroD200.VL_DESC = item.valorDesconto;
                registroD010.AdicionarRegistroD200(registroD200);
            }
        }

        /// <summary>
        /// Writes a D500, with D501 and D505 children, for each of the company's telecommunication
        /// or communication service invoices that is also a purchase invoice or an electronic entry
        /// invoice.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD030(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, ObjectId idEmitente, ParametrosArquivoEfdContribuicao parametros, MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD.IRegistroD010 registroD010)
        {
            var documentosFiscais = new List<Movimentacao>();
            // Comparing EmpresaReferencia with the ObjectId passed in selects this company's
            // documents.
            documentosFiscais.AddRange(_movimentacoes.OfType<DocumentoFiscal>().Where(c => c.EmpresaReferencia == idEmitente && (c.Modelo.Is<NotaFiscalServicoTelecomunicacao>() || c.Modelo.Is<NotaFiscalServicoComunicacao>())));
            var notasFiscais = new List<Movimentacao>();
            // As in CriarRegistroD020, monophasic non-cumulative incidence leaves the list empty,
            // so no D500 is written.
            if (parametros.IndicadorDeIncidenciaTributaria != IndicadorDeIncidenciaTributaria.IncidenciaNaoCumulativaMonofasica)
            {
                // Union drops any document that passes both type filters, so each one is written
                // once.
                notasFiscais.AddRange(documentosFiscais.OfType<NotaFiscalCompra>().Union<Movimentacao>(documentosFiscais.OfType<NotaFiscalEletronicaEntrada>()));
            }

            foreach (var movimentacao in notasFiscais)
            {
                // Block 0 gets this document's 0140 data before its D500 is built.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(movimentacao, efdContribuicao, parametros);

                var registroD500 = registroD010.CriarRegistroD500();
                // The as-cast cannot yield null here, because the first filter kept only
                // DocumentoFiscal instances.
                var docFiscaisRelacioado = movimentacao as DocumentoFiscal;

                registroD500.IND_OPER = TipoDeOperacao.Saida;
                registroD500.IND_EMIT = EmitenteDoDocumentoFiscal.ProprioEmitente;
                registroD500.COD_PART = movimentacao.Pessoa.PessoaReferencia.ToStringOrEmpty();
                registroD500.COD_MOD = docFiscaisRelacioado.Modelo.Modelo;
                registroD500.SER = docFiscaisRelacioado.Serie;

                // If SubSerie is empty or not a whole number, TryParse leaves subSerie at 0.
                int.TryParse(movimentacao.To<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.NotaFiscalCompra>().SubSerie, out int subSerie);
                registroD500.SUB = subSerie;

                if (docFiscaisRelacioado.Situacao.Is<Cancelado>() || docFiscaisRelacioado.Situacao.Is<Denegado>())
                {
                    registroD500.COD_SIT = docFiscaisRelacioado.Situacao.Is<Cancelado>() ? SituacaoDoDocumentoFiscal.DocumentoCancelado : SituacaoDoDocumentoFiscal.DocumentoDenegado;
                }

                if (docFiscaisRelacioado.Situacao.Is<Inutilizado>())
                {
                    registroD500.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoInutilizado;
                }

                registroD500.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular;
                registroD500.NUM_DOC = movimentacao.Numero;
                registroD500.DT_DOC = movimentacao.DataHoraEmissao.Date;
                registroD500.DT_A_P = movimentacao.To<NotaFiscal>().DataHoraEntradaSaida;
                registroD500.VL_DOC = movimentacao.Total;
                registroD500.VL_DESC = movimentacao.TotalDescontos;
                registroD500.VL_SERV = movimentacao.TotalServicos;

                // The non-taxed service value and the third-party value are always zero here.
                registroD500.VL_SERV_NT = registroD500.VL_TERC =  0m;

                registroD500.VL_DA = movimentacao.TotalOutrasDespesas;
                registroD500.VL_BC_ICMS = docFiscaisRelacioado.TotalBaseCalculoIcms;
                registroD500.VL_ICMS = docFiscaisRelacioado.TotalIcms;
                registroD500.VL_PIS = docFiscaisRelacioado.TotalPis;
                registroD500.VL_COFINS = docFiscaisRelacioado.TotalCofins;

                docFiscaisRelacioado.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico => { registroD500.COD_INF = documentoFiscalEletronico.ObservacaoInteresseFisco; });
                // The children are added before the D500 is attached to its D010.
                this.CriarRegistroD501(movimentacao, registroD500);
                this.CriarRegistroD505(movimentacao, registroD500);
                registroD010.AdicionarRegistroD500(registroD500);
            }
        }

        /// <summary>
        /// Writes one D501 for each group of ItemDocumentoFiscal items that share a CST from
        /// TributacaoArquivoFiscal.CodigoCstPisCofins, a product internal code and a PIS rate.
        /// Tuple keys compare by value, so equal triples merge. For example, two items (CST 1, code
        /// P, rate 2) and one item (CST 1, code Q, rate 2) give two D501 records, the first summing
        /// the Total, base and value of two items.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD501(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao notaRetorno, MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD.IRegistroD500 registroD500)
        {
            IRegistroD501 registroD501;
            // Items of other types are skipped by OfType. A PIS that does not convert to
            // IPISCOFINSTributado is grouped under rate zero and adds zero to base and value.
            foreach (var grouping in notaRetorno.Itens.OfType<ItemDocumentoFiscal>().GroupBy(x => new Tuple<int, string, decimal>(TributacaoArquivoFiscal.CodigoCstPisCofins(x.PIS, false), x.ProdutoServico.CodigoInterno.ToStringOrEmpty(), x.PIS.To<IPISCOFINSTributado>()?.Percentual ?? Decimal.Zero)).ToList())
            {
                registroD501 = registroD500.CriarRegistroD501();

                registroD501.CST_PIS = grouping.Key.Item1;
                registroD501.VL_ITEM = grouping.Sum(a => a.Total);
                registroD501.VL_BC_PIS = grouping.Sum(x => x.PIS.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? decimal.Zero);
                registroD501.ALIQ_PIS = grouping.Key.Item3;
                registroD501.VL_PIS = grouping.Sum(x => x.PIS.To<IPISCOFINSTributado>()?.Valor ?? decimal.Zero);

                // The credit-base nature is fixed for every D501.
                registroD501.NAT_BC_CRED = CodigoBaseCalculoCredito.SomatorioDosCreditosPresumidos;

                registroD500.AdicionarRegistroD501(registroD501);
            }
        }

        /// <summary>
        /// COFINS counterpart of CriarRegistroD501. It writes one D505 per CST, product internal
        /// code and COFINS rate, summing Total, base and value within each group.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD505(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao notaRetorno, MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD.IRegistroD500 registroD500)
        {
            IRegistroD505 registroD505;
            // An item whose COFINS does not convert to IPISCOFINSTributado is grouped under rate
            // zero and adds zero to base and value.
            foreach (var grouping in notaRetorno.Itens.OfType<ItemDocumentoFiscal>().GroupBy(x => new Tuple<int, string, decimal>(TributacaoArquivoFiscal.CodigoCstPisCofins(x.COFINS, false), x.ProdutoServico.CodigoInterno.ToString(), x.COFINS.To<IPISCOFINSTributado>()?.Percentual ?? Decimal.Zero)).ToList())
            {
                registroD505 = registroD500.CriarRegistroD505();
                registroD505.CST_COFINS = grouping.Key.Item1;
                registroD505.VL_ITEM = grouping.Sum(a => a.Total);
                registroD505.VL_BC_COFINS = grouping.Sum(x => x.COFINS.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? decimal.Zero);
                registroD505.ALIQ_COFINS = grouping.Key.Item3;
                registroD505.VL_COFINS = grouping.Sum(x => x.COFINS.To<IPISCOFINSTributado>()?.Valor ?? decimal.Zero);
                registroD505.NAT_BC_CRED = CodigoBaseCalculoCredito.SomatorioDosCreditosPresumidos;

                registroD500.AdicionarRegistroD505(registroD505);
            }
        }

        /// <summary>
        /// Appends the D990 record to block D. CriarBlocoD calls it only after all the D001 content
        /// is in place.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroD990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoD.CriarRegistroD990();
        }
    }
}
