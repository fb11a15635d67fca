/*
 * Turns the incoming fiscal documents (NotaFiscal) among Movimentacoes into Registro20E records
 * for the accounting export and hands the finished list to the file held by
 * ArquivoEfphBuilder.GetInstance(). The caller configures it fluently: Criar, then the Com...
 * methods, then CriarRegistro20E. Each record is filled from the note's header and its
 * non-cancelled items, with child records 21, 21C, 22, 23, 25, 27, 38, 50, 58 and 60 produced by
 * their own builders. Parametros must be set before the run, and the two lookup functions are
 * passed through to the builders for records 50 and 60.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro20MovimentacaoEntradaBuilder
    {
        /// <summary>
        /// Lista de Movimentações de Entrada
        /// </summary>
        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }
        /// <summary>
        /// Export settings; only Efph.HistoricoIdentificadorEntrada is read here, so Parametros and
        /// its Efph must not be null when CriarRegistro20E runs.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        /// <summary>
        /// Lookup by id, passed unchanged to Registro50Builder; it is not called in this class.
        /// </summary>
        public virtual Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }
        /// <summary>
        /// Product or service lookup by id, passed unchanged to Registro60Builder; unlike the other
        /// properties its setter is public.
        /// </summary>
        public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; set; }

        /// <summary>
        /// Copies all four values as given, with no null checks; used only by Build.
        /// </summary>
        private Registro20MovimentacaoEntradaBuilder(IEnumerable<Movimentacao> movimentacoes, ParametrosArquivoContabilidade parametros,
            Func<ObjectId, Movimentacao> actionobtermovimentacaoporid,
            Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            Movimentacoes = movimentacoes;
            Parametros = parametros;
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
        }
        /// <summary>
        /// Used by Criar, so a fresh builder starts with every property null.
        /// </summary>
        private Registro20MovimentacaoEntradaBuilder()
        {
        }
        /// <summary>
        /// Returns a new instance holding the current values. The Com... methods assign to this
        /// instance before calling it, so both the old builder and the returned one carry the new
        /// value.
        /// </summary>
        protected virtual Registro20MovimentacaoEntradaBuilder Build()
        {
            return new Registro20MovimentacaoEntradaBuilder(Movimentacoes, Parametros, ActionObterMovimentacaoPorId, ActionObterProdutoServicoPorId);
        }

        /// <summary>
        /// Entry point of the fluent chain, for example
        /// Criar().ComMovimentacoes(m).ComParametros(p).
        /// </summary>
        public static Registro20MovimentacaoEntradaBuilder Criar()
        {
            return new Registro20MovimentacaoEntradaBuilder();
        }
        public virtual Registro20MovimentacaoEntradaBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
            return Build();
        }
        public virtual Registro20MovimentacaoEntradaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return Build();
        }
        public virtual Registro20MovimentacaoEntradaBuilder ComActionObterMovimentacaoPorId(Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            return Build();
        }
        public virtual Registro20MovimentacaoEntradaBuilder ComActionObterProdutoServicoPorId(Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
            return Build();
        }

        /// <summary>
        /// Has no return value; its only result is the list handed to the shared file builder at
        /// the end, so the records are reachable only through that instance.
        /// </summary>
        public virtual void CriarRegistro20E()
        {
            #region inicializa

            List<Registro20E> lstRegistro20E = new List<Registro20E>();

            // OfType skips any movement that is not a NotaFiscal. A null Movimentacoes would throw
            // here.
            foreach (var nota in this.Movimentacoes.OfType<NotaFiscal>())
            {
                #region Registro20E

                //Filtra itens não cancelados.

                var itensAuxiliar = nota.Itens.Where(item => !item.Cancelado).OfType<IItemDocumentoFiscal>();
                // Product items feed CST, 25 and 27. Service items feed the activity code. The
                // Where filters are lazy, so each Any or FirstOrDefault re-runs them over
                // nota.Itens.
                var itensProduto = nota.Itens.Where(item => !item.Cancelado).OfType<IItemDocumentoFiscalProduto>();
                var itensServico = nota.Itens.Where(item => !item.Cancelado).OfType<IItemDocumentoFiscalServico>();

                // Header fields come from the note. Only the day of DataHoraEntradaSaida is kept.
                // Both CFOP fields come from the first non-cancelled item. Subserie is set only
                // for NotaFiscalCompra, which also marks the note as issued by third parties. The
                // activity code is taken from the first service item, cast to ServicoHistorico, or
                // is empty when there are none. The note counts as electronic when it is a
                // NotaFiscalEletronica or its model code is 4. CST is padded to three digits, so
                // 60 becomes "060". The as-casts give null to records 50 and 58 for notes of other
                // types.
                Registro20E registro20E = Registro20<Registro20E>.Criar()
                    .ComDiaEntrada(nota.DataHoraEntradaSaida.Day)
                    .ComDataDocumento(nota.DataHoraEmissao)
                    .ComEspecie(MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers.HeperEspecieDocumento.ObterEspecie(nota.Modelo.Modelo))
                    .ComSerie(nota.Serie)
                    .ComSubserie((nota as NotaFiscalCompra)?.SubSerie)
                    .ComCodigoFiscalOperacoes(itensAuxiliar.FirstOrDefault().OperacaoFiscal.Cfop.Codigo.ToString())
                    .ComHistoricoIdentificador(this.Parametros.Efph.HistoricoIdentificadorEntrada)
                    .ComObservacoes((nota as DocumentoFiscalEletronico)?.ObservacaoInteresseFisco)
                    .ComModelo(nota.Modelo.Modelo)
                    .ComModalidadeFrete(nota.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                    .ComSituacao(nota.Situacao.Codigo)
                    .ComEmitidoPorTerceiros(nota is NotaFiscalCompra)
                    .ComExecucaoForaMunicipio(nota.IsServicoExecutadoForaDoMunicipio())
                    .ComExecucaoBensTerceiros(false)
                    .ComCodigoAtividadeServico(itensServico.Any()
                               ? (itensServico.FirstOrDefault().ProdutoServico as ServicoHistorico).CodigoAtividade.Codigo.ToString()
                               : String.Empty)
                    .ComDocumentoEletronico(nota is NotaFiscalEletronica || nota.Modelo.Codigo == 4)
                    .ComChaveEletronica((nota as NotaFiscalEletronica)?.ChaveAcesso)
                    .ComComplementoObservacoes(nota.Observacao)
                    .ComCfop(itensAuxiliar.FirstOrDefault().OperacaoFiscal.Cfop.Codigo)
                    .ComTipoFatura(((DocumentoFiscal)nota).ObterTipoFaturaPH())
                    .ComNumeroDocumento(nota.Numero)
                    .ComTipoNfServico(null)
                    .ComCstIcms(itensProduto.Any() ? itensProduto.FirstOrDefault().Percentual.SituacaoTributaria.Codigo.ToString("000") : string.Empty)
                    .ComRegistro21(Registro21MovimentacaoEntradaBuilder.Criar().ComNotaFiscal(nota).ObterRegistro21())
                    .ComRegistros21C(Registro21CBuilder.Criar().CriarRegistros21C())
                    .ComRegistro22(Registro22Builder.Criar().ComPessoa(nota.Pessoa).CriarRegistro22())
                    .ComRegistro23(Registro23MovimentacaoEntradaBuilder.Criar().ComNotaFiscal(nota).CriarRegistro23())
                    .ComRegistro25(Registro25Builder.Criar().ComItens(itensProduto).CriaRegistro25())
                    .ComRegistro27(Registro27Builder.Criar().ComProdutos(itensProduto).CriaRegistro27())
                    .ComRegistros38(Registro38Builder.Criar().ComParcelas(nota.PagamentoRecebimento.Parcelas).CriaRegistro38())
                    .ComRegistros50(Registro50Builder.Criar().ComDocumentoFiscal(nota as DocumentoFiscalEletronico)
                    .ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId).CriarRegistros50())
                    .ComRegistros58(Registro58Builder.Criar().ComNotaFiscalEletronicaEntradaImportacao(nota as NotaFiscalEletronicaEntradaImportacao)
                    .CriarRegistros58())
                    .ComRegistro60(Registro60Builder.Criar().ComDocumentoFiscal((nota as DocumentoFiscal)).ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId).CriarRegistros60());

                // One record per qualifying note, in the order the notes are enumerated.
                lstRegistro20E.Add(registro20E);

                #endregion
            }

            #endregion


            //Adiciona lista de registros no arquivo
            ArquivoEfphBuilder.GetInstance().Arquivo().AdicionarRegistros20(lstRegistro20E);

        }

    }
}
