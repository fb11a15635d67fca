/*
 * Models an entry for a transport document (CT-e/CTRC) that is persisted in the
 * ConhecimentosTransporteRodoviarioCargas collection and indexed by company. The full constructor
 * checks the required references, copies every value, adds search terms and opens the history with
 * an inclusion entry. Cancelar and Atualizar add further history entries through
 * AdicionarHistoricoContrato, which is the only place the history list grows. Read-only members
 * derive PIS and COFINS totals from the taxed variants and translate Situacao into the status
 * codes two accounting export formats expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    [CollectionName("ConhecimentosTransporteRodoviarioCargas")]
    public class MovimentacaoCtrc : Entity, IEntityEmpresa, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// Runs every assertion before any property is set, so a rejected argument throws before
        /// the entity holds partial state. Serie, Subserie, the keys, the totals, parcelas,
        /// CentroCusto, PlanoConta, Conta, FormaPagamento and percentualReformaTributaria are not
        /// checked and may arrive null. ativo, versao and id go to the base constructor.
        /// </summary>
        public MovimentacaoCtrc(
            ObjectId empresaReferencia,
            int numero,
            ModeloDocumentoFiscal modelo,
            string serie,
            string subserie,
            DateTime dataEmissao,
            DateTime dataUtilizacao,
            OperacaoFiscal operacaoFiscal,
            TipoCte tipoCte,
            ModalidadeFrete modalidadeFrete,
            SituacaoCtrc situacao,
            PessoaHistorico emissor,
            string chaveCTe,
            string chaveCTeReferenciada,
            IPercentual percentual,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            decimal totalIsento,
            decimal totalOutras,
            decimal totalServico,
            decimal totalDesconto,
            decimal totalItens,
            IEnumerable<ObjectId> movimentacoesReferencias,
            decimal total,
            Municipio municipioInicio,
            Municipio municipioFim,
            string codigoContabil,
            IPagamentoRecebimento parcelas,
            CentroCusto centroCusto,
            PlanoConta planoConta,
            Conta conta,
            FormaPagamento formaPagamento,
            bool cancelado,
            string nomeUsuario,
            IPercentualReformaTributaria percentualReformaTributaria,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // A default or empty ObjectId counts as missing here, so the company reference must
            // point at a real record.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia),
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "EmpresaReferencia",
                    GetType().Name));
            // The range 1 to int.MaxValue rejects zero and every negative number, although the
            // message reused is the "cannot be null" text.
            AssertionConcern.AssertArgumentRange(numero, 1, int.MaxValue,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "Número", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(modelo,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "Modelo", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(operacaoFiscal,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "Operação fiscal",
                    GetType().Name));
            AssertionConcern.AssertArgumentNotNull(emissor,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "Emissor", GetType().Name));
            // The label in the message is "ICMS", which is how the state tax percentage is
            // reported to the user.
            AssertionConcern.AssertArgumentNotNull(percentual,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "ICMS", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pis,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "PIS", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(cofins,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "COFINS", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(municipioInicio,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "MunicipioInicio",
                    GetType().Name));
            AssertionConcern.AssertArgumentNotNull(municipioFim,
                string.Format(Main.Resources.Messages.exception_NaoPodeSerNulo, "MunicipioFim", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            Modelo = modelo;
            Serie = serie;
            Subserie = subserie;
            DataEmissao = dataEmissao;
            DataUtilizacao = dataUtilizacao;
            OperacaoFiscal = operacaoFiscal;
            TipoCte = tipoCte;
            ModalidadeFrete = modalidadeFrete;
            Situacao = situacao;
            Emissor = emissor;
            ChaveCTe = chaveCTe;
            ChaveCTeReferenciada = chaveCTeReferenciada;
            Percentual = percentual;
            Pis = pis;
            Cofins = cofins;
            TotalIsento = totalIsento;
            TotalOutras = totalOutras;
            TotalServico = totalServico;
            TotalDesconto = totalDesconto;
            TotalItens = totalItens;
            Total = total;
            // The sequence is stored exactly as passed, with no copy made in this class, so later
            // changes to the caller's collection show through this property.
            MovimentacoesReferencias = movimentacoesReferencias;
            MunicipioInicio = municipioInicio;
            MunicipioFim = municipioFim;
            CodigoContabil = codigoContabil;
            PagamentoRecebimento = parcelas;
            CentroCusto = centroCusto;
            PlanoConta = planoConta;
            Conta = conta;
            FormaPagamento = formaPagamento;
            Cancelado = cancelado;
            NomeUsuario = nomeUsuario;
            PercentualReformaTributaria = percentualReformaTributaria;

            // Emissor was asserted non-null above, and this dereference depends on that check
            // running first.
            AdicionarInformacaoPesquisa(Emissor.InformacoesPesquisa);
            // Formatting the emission date with the invariant culture keeps the search text the
            // same whatever the server culture is. ChaveCTe is added even when it is null.
            AdicionarInformacaoPesquisa(new List<string>
            {
                Numero.ToString(),
                DataEmissao.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ChaveCTe
            });

            // The inclusion entry is written last, after all state is in place, and is attributed
            // to the same nomeUsuario stored on the entity.
            AdicionarHistoricoContrato(new HistoricoCtrcIncluido(nomeUsuario));
        }
        /// <summary>
        /// Leaves every property at its default, with no validation, no search terms and a null
        /// HistoricosCtrc.
        /// </summary>
        public MovimentacaoCtrc() { }

        [MelriRa.Infrastructure.Crosscutting.Attribute.Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual int Numero { get; protected set; }
        public virtual ModeloDocumentoFiscal Modelo { get; protected set; }
        public virtual string Serie { get; protected set; }
        public virtual string Subserie { get; protected set; }
        public virtual DateTime DataEmissao { get; protected set; }
        public virtual DateTime DataUtilizacao { get; protected set; }
        public virtual OperacaoFiscal OperacaoFiscal { get; protected set; }
        public virtual TipoCte TipoCte { get; protected set; }
        public virtual ModalidadeFrete ModalidadeFrete { get; protected set; }
        public virtual SituacaoCtrc Situacao { get; protected set; }
        public virtual PessoaHistorico Emissor { get; protected set; }
        public virtual string ChaveCTe { get; protected set; }
        public virtual string ChaveCTeReferenciada { get; protected set; }
        public virtual IPercentual Percentual { get; protected set; }
        public virtual IPISCOFINS Pis { get; protected set; }
        public virtual IPISCOFINS Cofins { get; protected set; }
        public virtual decimal TotalIsento { get; protected set; }
        public virtual decimal TotalOutras { get; protected set; }
        public virtual decimal TotalServico { get; protected set; }
        public virtual decimal TotalDesconto { get; protected set; }
        public virtual decimal TotalItens { get; protected set; }
        public virtual decimal Total { get; protected set; }
        public virtual IEnumerable<ObjectId> MovimentacoesReferencias { get; protected set; }
        public virtual Municipio MunicipioInicio { get; protected set; }
        public virtual Municipio MunicipioFim { get; protected set; }
        public virtual string CodigoContabil { get; protected set; }
        public virtual IPagamentoRecebimento PagamentoRecebimento { get; protected set; }
        public virtual PlanoConta PlanoConta { get; protected set; }
        public virtual CentroCusto CentroCusto { get; protected set; }
        public virtual Conta Conta { get; protected set; }
        public virtual FormaPagamento FormaPagamento { get; protected set; }
        /// <summary>
        /// Cancelado and NomeUsuario have public setters, unlike the other properties, so code
        /// outside the class can change them directly.
        /// </summary>
        public virtual bool Cancelado { get; set; }
        public virtual string NomeUsuario { get; set; }
        public virtual IPercentualReformaTributaria PercentualReformaTributaria { get; protected set; }

        /// <summary>
        /// Stays null for an instance built with the parameterless constructor until a history
        /// method assigns it. This is why readers pass it through ToListEmptyWhenNull first.
        /// </summary>
        public virtual IEnumerable<HistoricoCtrc> HistoricosCtrc { get; protected set; }

        /// <summary>
        /// The Select is deferred, so ObterHistorico runs again on each history entry every time
        /// the result is enumerated.
        /// </summary>
        public virtual IEnumerable<string> ObterHistoricos()
        {
            return HistoricosCtrc.ToListEmptyWhenNull().Select(x => x.ObterHistorico());
        }

        /// <summary>
        /// To&lt;IPISCOFINSTributado&gt;() gives null when Pis is not the taxed variant, and that
        /// case yields zero. Otherwise the taxed value is rounded to two decimal places, so this
        /// total can differ slightly from the raw Pis value.
        /// </summary>
        public virtual decimal TotalPis
        {
            get
            {
                var pisTributado = Pis.To<IPISCOFINSTributado>();

                return pisTributado == null
                    ? decimal.Zero
                    : pisTributado.Valor.ArredondarParaDuasCasasDecimais();
            }
        }

        /// <summary>
        /// Applies the same rule as TotalPis to Cofins: a non-taxed variant yields zero, and a
        /// taxed one yields its value rounded to two places.
        /// </summary>
        public virtual decimal TotalCofins
        {
            get
            {
                var cofinsTributado = Cofins.To<IPISCOFINSTributado>();

                return cofinsTributado == null
                    ? decimal.Zero
                    : cofinsTributado.Valor.ArredondarParaDuasCasasDecimais();
            }
        }

        /// <summary>
        /// ContingenciaEmitida and CanceladoEnviadoAguardandoProtocoloAnulacao map to the same
        /// Cancelado status as Cancelado itself. Any SituacaoCtrc value without a case throws
        /// ArgumentOutOfRangeException, so a new enum member needs a case here before such
        /// documents can be exported.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento ObterSituacaoFortesFiscal()
        {
            switch (Situacao)
            {
                case SituacaoCtrc.Normal:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Regular;
                case SituacaoCtrc.Cancelado:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Cancelado;
                case SituacaoCtrc.Denegado:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Denegado;
                case SituacaoCtrc.ContingenciaEmitida:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Cancelado;
                case SituacaoCtrc.ContingenciaPendente:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.ContingenciaPendente;
                case SituacaoCtrc.Enviada:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.EnviadaAguardandoProtocolo;
                case SituacaoCtrc.PendenteDeEnvio:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.PendenteDeEnvio;
                case SituacaoCtrc.CanceladoEnviadoAguardandoProtocoloAnulacao:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Cancelado;
                case SituacaoCtrc.Cte_rejeitado_confirmado:
                    return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.RejeitadoConfirmado;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Turns the status into an integer code, for example Enviada gives 5 and
        /// CanceladoEnviadoAguardandoProtocoloAnulacao gives 7. Normal has no case and falls to the
        /// default of 0, as does any unlisted value; this differs from ObterSituacaoFortesFiscal,
        /// which throws for unknown values.
        /// </summary>
        public virtual int ObterSituacaoArquivoEfph()
        {
            switch (Situacao)
            {
                case SituacaoCtrc.Cancelado: return 2;
                case SituacaoCtrc.Denegado: return 1;
                case SituacaoCtrc.ContingenciaEmitida: return 3;
                case SituacaoCtrc.ContingenciaPendente: return 4;
                case SituacaoCtrc.Enviada: return 5;
                case SituacaoCtrc.PendenteDeEnvio: return 6;
                case SituacaoCtrc.CanceladoEnviadoAguardandoProtocoloAnulacao: return 7;
                case SituacaoCtrc.Cte_rejeitado_confirmado: return 8;
                default: return 0;
            }
        }

        /// <summary>
        /// Reassigns the property with the list after appending, so a null history becomes a
        /// one-entry list. Entries stay in the order they were added.
        /// </summary>
        protected virtual void AdicionarHistoricoContrato(HistoricoCtrc historicoCtrc)
        {
            List<HistoricoCtrc> historicosCtrc = HistoricosCtrc.ToListEmptyWhenNull();
            historicosCtrc.Add(historicoCtrc);
            HistoricosCtrc = historicosCtrc;
        }

        /// <summary>
        /// Records only a cancellation entry. Cancelado and Situacao are left unchanged, so callers
        /// must set those separately. It returns the same instance, which allows chained calls.
        /// </summary>
        public virtual MovimentacaoCtrc Cancelar(string nomeUsuario)
        {
            // Makes sure the history is a list before the entry is added, so the instance never
            // carries a null history past this point.
            HistoricosCtrc = HistoricosCtrc.ToListEmptyWhenNull();

            AdicionarHistoricoContrato(new HistoricoCtrcCancelado(nomeUsuario));

            return this;
        }

        /// <summary>
        /// Takes over the history of ctrcBase before adding the edit entry, so the new instance
        /// continues the stored entity's record instead of starting empty. ctrcBase must not be
        /// null, because it is dereferenced at once.
        /// </summary>
        public virtual MovimentacaoCtrc Atualizar(string nomeUsuario, MovimentacaoCtrc ctrcBase)
        {
            // Shares the enumerable held by ctrcBase rather than building a new one at this step.
            HistoricosCtrc = ctrcBase.HistoricosCtrc;

            // The edit entry is appended after the inherited entries, so it comes last in the
            // order ObterHistoricos returns.
            AdicionarHistoricoContrato(new HistoricoCtrcEditado(nomeUsuario));

            return this;
        }
    }
}
