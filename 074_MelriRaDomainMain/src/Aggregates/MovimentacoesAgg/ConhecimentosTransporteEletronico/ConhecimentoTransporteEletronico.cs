/*
 * Models an electronic transport document as a versioned, company-scoped aggregate. The
 * constructor checks the parties, values, municipalities and modal, copies the data, builds the
 * search text and opens the history in Aguardando. After that, every status change is appended to
 * a private history list through IncluirHistorico, which also moves Situacao to the new entry's
 * status. AdicionarHistorico sends each incoming entry to per-status handlers: concluding effects
 * the payment installments and raises an event, and cancelling needs a concluded document and
 * cancels them. Computed text properties assemble the observation strings, and Atualizar moves the
 * history onto a replacement instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Identity and version reach EntityVersao through the base constructor call. The class also
    /// fulfils the company and payment/receipt movement contracts, so the members those interfaces
    /// require must stay public.
    /// </summary>
    [CollectionName("ConhecimentosTransporteEletronico")]
    public class ConhecimentoTransporteEletronico : EntityVersao, IEntityEmpresa, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// All argument checks run before any property is assigned, so a failing AssertionConcern
        /// check throws with nothing stored except the empty history list. Several rules depend on
        /// other arguments: the tomador depends on tipoTomador, the modal on tipoServico, and the
        /// cargo fields on whether conhecimentoTransporteEletronicoOutrosServicos is null. Callers
        /// must supply consistent combinations.
        /// </summary>
        public ConhecimentoTransporteEletronico(
            string nomeUsuario,
            ObjectId empresaReferencia,
            PessoaHistorico empresa,
            PessoaHistorico remetente,
            PessoaHistorico destinatario,
            PessoaHistorico expedidor,
            PessoaHistorico recebedor,
            PessoaHistorico tomador,

            ObjectId sequenciaMovimentacaoReferencia,
            string serie,
            TipoServicoCTe tipoServico,
            TipoCte tipo,
            DateTime dataHoraEmissao,
            long numero,

            string chaveAcesso,

            OperacaoFiscal operacaoFiscal,
            string naturezaOperacao,
            TipoTomador tipoTomador,
            IEnumerable<ConhecimentoTransporteEletronicoNfe> notasFiscaisEletronicas,

            string produtoPredominante,
            decimal valorCarga,
            decimal valorAverbacao,
            OutraCaracteristicaCarga outraCaracteristicaCarga,
            IEnumerable<QuantidadeCarga> quantidadesCarga,

            decimal valorPrestacaoServico,
            decimal valorReceber,
            IEnumerable<ComponenteValorPrestacao> componentesValorPrestacao,

            decimal valorTotalTributos,
            ImpostoCte imposto,
            ImpostoReformaTributariaCte impostoReformaTributariaCte,
            ImpostoPartilha impostoPartilha,
            string informacoesAdicionaisInteresseFiscoImposto,

            Municipio municipioInicio,
            Municipio municipioFim,

            string observacoesRetirada,

            TipoData tipoDataEntrega,
            DateTime dataEntrega,
            DateTime dataEntregaFinal,
            TipoHora tipoHoraEntrega,
            TimeSpan horaEntrega,
            TimeSpan horaEntregaFinal,

            string chaveAcessoAnulacao,
            DateTime dataAnulacao,

            string chaveAcessoComplemento,

            string chaveAcessoSubstituido,
            string chaveAcessoSubstituidoAnulacao,

            IEnumerable<string> documentosAutorizadosObterXml,

            OrientacaoFolha tipoImpressao,

            IEnumerable<DocumentoAnterior> documentosAnteriores,

            IEnumerable<ServicoMultimodal> servicosMultimodal,

            string caracteristicaAdicionalServico,
            string caracteristicaAdicionalTransporte,

            string observacoesInteresseContribuinte,
            string observacoesInteresseFisco,

            IModal modal,

            TipoGlobalizado tipoGlobalizado,
            ConhecimentoTransporteEletronicoOutrosServicos conhecimentoTransporteEletronicoOutrosServicos,

            IPagamentoRecebimento pagamentoRecebimento,
            CentroCusto centroCusto,
            PlanoConta planoConta,
            Conta conta,
            FormaPagamento formaPagamento,
            TipoFaturamentoCte tipoFaturamento,
            PessoaFinanceiroCte pessoaFinanceiro,
            string observacoesGerais,

            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            // Created first because the final IncluirHistorico call appends to this list. Without
            // it, the constructor would fail with a NullReferenceException.
            _historicos = new List<Historico>();

            // A default or empty ObjectId is rejected because EmpresaReferencia is the indexed
            // company key that ties the document to its owner.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(empresa, string.Format(Messages.exception_NaoPodeSerNulo, "Empresa", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(remetente, string.Format(Messages.exception_NaoPodeSerNulo, "Remetente", GetType().Name));
            // A separate tomador object is demanded only when tipoTomador is Outros. For the other
            // kinds, ObterTomador returns one of the named parties instead of Tomador.
            AssertionConcern.AssertArgumentFalse(tipoTomador == TipoTomador.Outros && HelperObject.IsNull(tomador), string.Format(Messages.exception_Invalido, "Tomador", GetType().Name));

            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(sequenciaMovimentacaoReferencia), string.Format(Messages.exception_Invalido, "SequenciaMovimentacaoReferencia", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(operacaoFiscal, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscal", GetType().Name));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(naturezaOperacao), string.Format(Messages.exception_Invalido, "NaturezaOperacao", GetType().Name));

            // Both amounts must be strictly positive, so 0 is rejected as well as negatives. For
            // example, valorPrestacaoServico 150.00 with valorReceber 0 fails on the second check.
            AssertionConcern.AssertArgumentTrue(valorPrestacaoServico > 0, string.Format(Messages.exception_Invalido, "ValorPrestacaoServico", GetType().Name));
            AssertionConcern.AssertArgumentTrue(valorReceber > 0, string.Format(Messages.exception_Invalido, "ValorReceber", GetType().Name));

            AssertionConcern.AssertArgumentNotNull(municipioInicio, string.Format(Messages.exception_NaoPodeSerNulo, "MunicipioInicio", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(municipioFim, string.Format(Messages.exception_NaoPodeSerNulo, "MunicipioFim", GetType().Name));

            // The modal may be null only for SubContratacao. Any other service type with a null
            // modal throws the "cannot be null" message for Modal.
            AssertionConcern.AssertArgumentTrue((modal != null || tipoServico == TipoServicoCTe.SubContratacao),
                    string.Format(Messages.exception_NaoPodeSerNulo, "Modal", GetType().Name));

            // When no other-services data is given, the cargo rules apply. The destinatario is
            // required, the expedidor or recebedor is required when that party is the payer, and a
            // product description plus at least one cargo quantity must be present.
            if (conhecimentoTransporteEletronicoOutrosServicos == null)
            {
                AssertionConcern.AssertArgumentNotNull(destinatario, string.Format(Messages.exception_NaoPodeSerNulo, "Destinatario", GetType().Name));
                AssertionConcern.AssertArgumentFalse(tipoTomador == TipoTomador.Expedidor && HelperObject.IsNull(expedidor), string.Format(Messages.exception_Invalido, "Expedidor", GetType().Name));
                AssertionConcern.AssertArgumentFalse(tipoTomador == TipoTomador.Recebedor && HelperObject.IsNull(recebedor), string.Format(Messages.exception_Invalido, "Recebedor", GetType().Name));

                AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(produtoPredominante), string.Format(Messages.exception_Invalido, "ProdutoPredominante", GetType().Name));
                // Any is called on quantidadesCarga directly, so a null sequence throws
                // ArgumentNullException from LINQ rather than the validation message. Pass an
                // empty sequence to get the domain error.
                AssertionConcern.AssertArgumentTrue(quantidadesCarga.Any(), string.Format(Messages.exception_Invalido, "QuantidadesCarga", GetType().Name));
            }

            // Required here because the Concluido handler calls installment methods on
            // PagamentoRecebimento without a null check.
            AssertionConcern.AssertArgumentNotNull(pagamentoRecebimento, string.Format(Messages.exception_NaoPodeSerNulo, "PagamentoRecebimento", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Empresa = empresa;
            Remetente = remetente;
            Destinatario = destinatario;
            Expedidor = expedidor;
            Recebedor = recebedor;
            Tomador = tomador;

            SequenciaMovimentacaoReferencia = sequenciaMovimentacaoReferencia;
            Serie = serie;
            TipoServico = tipoServico;
            Tipo = tipo;
            DataHoraEmissao = dataHoraEmissao;
            Numero = numero;

            ChaveAcesso = chaveAcesso;

            OperacaoFiscal = operacaoFiscal;
            NaturezaOperacao = naturezaOperacao;
            TipoTomador = tipoTomador;
            NotasFiscaisEletronicas = notasFiscaisEletronicas;

            ProdutoPredominante = produtoPredominante;
            ValorCarga = valorCarga;
            ValorAverbacao = valorAverbacao;
            OutraCaracteristicaCarga = outraCaracteristicaCarga;
            QuantidadesCarga = quantidadesCarga;

            ValorPrestacaoServico = valorPrestacaoServico;
            ValorReceber = valorReceber;
            ComponentesValorPrestacao = componentesValorPrestacao;

            ValorTotalTributos = valorTotalTributos;
            Imposto = imposto;
            ImpostoReformaTributaria = impostoReformaTributariaCte;
            ImpostoPartilha = impostoPartilha;
            // Optional free-text fields pass through HelperString.IsEmptyUseNull, while Serie,
            // ChaveAcesso and ObservacoesRetirada are stored exactly as received.
            InformacoesAdicionaisInteresseFiscoImposto = HelperString.IsEmptyUseNull(informacoesAdicionaisInteresseFiscoImposto);

            MunicipioInicio = municipioInicio;
            MunicipioFim = municipioFim;
            ObservacoesRetirada = observacoesRetirada;

            TipoDataEntrega = tipoDataEntrega;
            DataEntrega = dataEntrega;
            DataEntregaFinal = dataEntregaFinal;
            TipoHoraEntrega = tipoHoraEntrega;
            HoraEntrega = horaEntrega;
            HoraEntregaFinal = horaEntregaFinal;

            ChaveAcessoAnulacao = HelperString.IsEmptyUseNull(chaveAcessoAnulacao);
            DataAnulacao = dataAnulacao;

            ChaveAcessoComplemento = HelperString.IsEmptyUseNull(chaveAcessoComplemento);

            ChaveAcessoSubstituido = HelperString.IsEmptyUseNull(chaveAcessoSubstituido);
            ChaveAcessoSubstituidoAnulacao = HelperString.IsEmptyUseNull(chaveAcessoSubstituidoAnulacao);

            DocumentosAutorizadosObterXml = documentosAutorizadosObterXml;

            TipoImpressao = tipoImpressao;

            DocumentosAnteriores = documentosAnteriores;

            ServicosMultimodal = servicosMultimodal;

            CaracteristicaAdicionalServico = HelperString.IsEmptyUseNull(caracteristicaAdicionalServico);
            CaracteristicaAdicionalTransporte = HelperString.IsEmptyUseNull(caracteristicaAdicionalTransporte);

            ObservacoesInteresseContribuinte = HelperString.IsEmptyUseNull(observacoesInteresseContribuinte);
            ObservacoesInteresseFisco = HelperString.IsEmptyUseNull(observacoesInteresseFisco);

            Modal = modal;

            TipoGlobalizado = tipoGlobalizado;

            ConhecimentoTransporteEletronicoOutrosServicos = conhecimentoTransporteEletronicoOutrosServicos;

            TipoFaturamento = tipoFaturamento;

            PagamentoRecebimento = pagamentoRecebimento;
            CentroCusto = centroCusto;
            PlanoConta = planoConta;
            Conta = conta;
            FormaPagamento = formaPagamento;
            PessoaFinanceiro = pessoaFinanceiro;

            ObservacoesGerais = HelperString.IsEmptyUseNull(observacoesGerais);

            // Remetente is guaranteed non-null by the earlier assertion, so it is read directly.
            // The other parties use the null-conditional operator because they may legitimately be
            // absent.
            AdicionarInformacaoPesquisa(Remetente.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(Destinatario?.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(Expedidor?.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(recebedor?.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(Tomador?.InformacoesPesquisa);

            // Formatted with the invariant culture so the stored search text for the emission date
            // does not vary with the server's regional settings.
            AdicionarInformacaoPesquisa(DataHoraEmissao.ToString(CultureInfo.InvariantCulture));
            AdicionarInformacaoPesquisa(ChaveAcesso);
            AdicionarInformacaoPesquisa(NaturezaOperacao);

            // NotasFiscaisEletronicas is enumerated without a null check, so callers must pass at
            // least an empty sequence. An empty one simply adds no search entries.
            foreach (var notaFiscalEletronica in NotasFiscaisEletronicas)
            {
                AdicionarInformacaoPesquisa(notaFiscalEletronica.ChaveAcesso);

                // When a linked NF-e has no positive number, one is parsed from a slice of its
                // access key obtained through CopiarTexto with arguments 26 and 8. If that slice
                // is not a valid int, TryParse leaves numeroNota at 0 and "0" is added to the
                // search information.
                if (notaFiscalEletronica.Numero <= 0)
                {
                    int numeroNota;
                    int.TryParse(HelperString.CopiarTexto(notaFiscalEletronica.ChaveAcesso, 26, 8, true), out numeroNota);
                    AdicionarInformacaoPesquisa(numeroNota.ToString());
                }
                else
                {
                    AdicionarInformacaoPesquisa(notaFiscalEletronica.Numero.ToString());
                }
            }

            // A number of 0 or less is not indexed here. SetarNumero adds the number to the search
            // information once a positive one is assigned later.
            if (Numero > 0)
            {
                AdicionarInformacaoPesquisa(Numero.ToString());
            }

            // Every new instance starts with one Aguardando entry observed as "Incluído". Through
            // IncluirHistorico, that entry also sets Situacao for the first time.
            IncluirHistorico(new Aguardando(), nomeUsuario, "Incluído");
        }

        /// <summary>
        /// Leaves _historicos and Situacao null until the Historicos setter or ProcessarHistorico
        /// provides a list. Until then, IncluirHistorico, Historicos and
        /// RemoverHistoricoTransmitido would throw.
        /// </summary>
        public ConhecimentoTransporteEletronico()
        {
        }

        /// <summary>
        /// Resolves the paying party from TipoTomador; any enum value not listed throws
        /// ArgumentOutOfRangeException. It can return null for Expedidor, Recebedor or Destinatario
        /// when other-services data was supplied, because the constructor checks those parties only
        /// when that data is absent.
        /// </summary>
        public virtual PessoaHistorico ObterTomador()
        {
            switch (TipoTomador)
            {
                case TipoTomador.Remetente:
                    return Remetente;
                case TipoTomador.Expedidor:
                    return Expedidor;
                case TipoTomador.Recebedor:
                    return Recebedor;
                case TipoTomador.Destinatario:
                    return Destinatario;
                case TipoTomador.Outros:
                    return Tomador;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public virtual Municipio MunicipioFim { get; protected set; }

        public virtual string ObservacoesRetirada
        {
            get;
            protected set;
        }

        public virtual TipoData TipoDataEntrega
        {
            get;
            protected set;
        }

        public virtual DateTime DataEntrega
        {
            get;
            protected set;
        }

        public virtual Municipio MunicipioInicio { get; protected set; }

        public virtual DateTime DataEntregaFinal
        {
            get;
            protected set;
        }

        public virtual PessoaFinanceiroCte PessoaFinanceiro
        {
            get;
            protected set;
        }

        public virtual TipoHora TipoHoraEntrega
        {
            get;
            protected set;
        }

        public virtual Conta Conta
        {
            get;
            protected set;
        }

        public virtual PlanoConta PlanoConta
        {
            get;
            protected set;
        }

        public virtual TimeSpan HoraEntrega
        {
            get;
            protected set;
        }

        public virtual TimeSpan HoraEntregaFinal
        {
            get;
            protected set;
        }

        public virtual TipoFaturamentoCte TipoFaturamento
        {
            get;
            protected set;
        }

        public virtual DateTime DataAnulacao
        {
            get;
            protected set;
        }

        public virtual string ChaveAcessoAnulacao
        {
            get;
            protected set;
        }

        public virtual string ChaveAcessoSubstituido
        {
            get;
            protected set;
        }

        public virtual string ChaveAcessoComplemento
        {
            get;
            protected set;
        }

        public virtual string ChaveAcessoSubstituidoAnulacao
        {
            get;
            protected set;
        }

        public virtual IEnumerable<string> DocumentosAutorizadosObterXml
        {
            get;
            protected set;
        }

        public virtual OrientacaoFolha TipoImpressao
        {
            get;
            protected set;
        }

        public virtual IEnumerable<DocumentoAnterior> DocumentosAnteriores
        {
            get;
            protected set;
        }

        public virtual IEnumerable<ServicoMultimodal> ServicosMultimodal
        {
            get;
            protected set;
        }

        public virtual string CaracteristicaAdicionalServico
        {
            get;
            protected set;
        }

        public virtual string CaracteristicaAdicionalTransporte
        {
            get;
            protected set;
        }

        public virtual string ObservacoesInteresseContribuinte
        {
            get;
            protected set;
        }

        public virtual TipoGlobalizado TipoGlobalizado
        {
            get;
            protected set;
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ConhecimentoTransporteEletronicoOutrosServicos
        {
            get;
            protected set;
        }

        public virtual string ObservacoesGerais
        {
            get;
            protected set;
        }

        /// <summary>
        /// The Index attribute on EmpresaReferencia supports the per-company lookups implied by
        /// IEntityEmpresa.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia
        {
            get;
            protected set;
        }

        public virtual PessoaHistorico Empresa
        {
            get;
            protected set;
        }

        public virtual ObjectId SequenciaMovimentacaoReferencia
        {
            get;
            protected set;
        }

        public virtual string Serie
        {
            get;
            protected set;
        }

        public virtual TipoServicoCTe TipoServico
        {
            get;
            protected set;
        }

        public virtual TipoCte Tipo
        {
            get;
            protected set;
        }

        public virtual DateTime DataHoraEmissao
        {
            get;
            protected set;
        }

        public virtual long Numero
        {
            get;
            protected set;
        }

        /// <summary>
        /// Unlike most properties, this setter is public, and SetarChaveAcesso assigns the same
        /// value. Only the key passed to the constructor is added to the search information; a key
        /// set later is not indexed.
        /// </summary>
        public virtual string ChaveAcesso
        {
            get;
            set;
        }

        public virtual string NaturezaOperacao
        {
            get;
            protected set;
        }

        public virtual TipoTomador TipoTomador
        {
            get;
            protected set;
        }

        public virtual IEnumerable<ConhecimentoTransporteEletronicoNfe> NotasFiscaisEletronicas
        {
            get;
            protected set;
        }

        public virtual string ProdutoPredominante
        {
            get;
            protected set;
        }

        public virtual decimal ValorCarga
        {
            get;
            protected set;
        }

        public virtual decimal ValorAverbacao
        {
            get;
            protected set;
        }

        public virtual OutraCaracteristicaCarga OutraCaracteristicaCarga
        {
            get;
            protected set;
        }

        public virtual PessoaHistorico Remetente
        {
            get;
            protected set;
        }

        public virtual PessoaHistorico Destinatario
        {
            get;
            protected set;
        }

        public virtual CentroCusto CentroCusto
        {
            get;
            protected set;
        }

        /// <summary>
        /// Never null after the parameterized constructor. The Concluido handler effects and
        /// settles installments through it, and the Cancelado handler cancels them.
        /// </summary>
        public virtual IPagamentoRecebimento PagamentoRecebimento
        {
            get;
            protected set;
        }

        public virtual IEnumerable<QuantidadeCarga> QuantidadesCarga
        {
            get;
            protected set;
        }

        public virtual FormaPagamento FormaPagamento
        {
            get;
            protected set;
        }

        public virtual PessoaHistorico Expedidor
        {
            get;
            protected set;
        }

        public virtual PessoaHistorico Recebedor
        {
            get;
            protected set;
        }

        /// <summary>
        /// Populated only when TipoTomador is Outros requires it. ObterTomador reads it only for
        /// that case.
        /// </summary>
        public virtual PessoaHistorico Tomador
        {
            get;
            protected set;
        }
        public virtual decimal ValorPrestacaoServico
        {
            get;
            protected set;
        }
        public virtual decimal ValorReceber
        {
            get;
            protected set;
        }

        public virtual IEnumerable<ComponenteValorPrestacao> ComponentesValorPrestacao
        {
            get;
            protected set;
        }
        public virtual OperacaoFiscal OperacaoFiscal
        {
            get;
            protected set;
        }

        public virtual decimal ValorTotalTributos
        {
            get;
            protected set;
        }

        /// <summary>
        /// The three tax objects have public setters, so they can be replaced after construction.
        /// Changes to them are not reflected in the search information.
        /// </summary>
        public virtual ImpostoCte Imposto { get; set; }

        public virtual ImpostoReformaTributariaCte ImpostoReformaTributaria { get; set; }

        public virtual ImpostoPartilha ImpostoPartilha { get; set; }

        public virtual string InformacoesAdicionaisInteresseFiscoImposto
        {
            get;
            protected set;
        }

        /// <summary>
        /// Defaults to false. The constructor never touches this flag; only
        /// SetarIsSubstituidoTomadorDiferente changes it.
        /// </summary>
        public virtual bool IsSubstituidoTomadorDiferente { get; protected set; }

        public virtual void SetarIsSubstituidoTomadorDiferente(bool isSubstituidoTomadorDiferente) => IsSubstituidoTomadorDiferente = isSubstituidoTomadorDiferente;

        /// <summary>
        /// Returns an empty string when there is no ImpostoPartilha. Otherwise it builds one
        /// sentence with the destination-state DIFAL, the FCP and the origin-state DIFAL values,
        /// each formatted by FormatarCampoValor with 2 decimal places and each ending in a
        /// semicolon.
        /// </summary>
        public virtual string ObservacoesDifal
        {
            get
            {
                if (ImpostoPartilha == null)
                {
                    return string.Empty;
                }

                return $"Valores totais do ICMS Interestadual: DIFAL da UF de destino R$ {ImpostoPartilha.ValorIcmsUFFim.FormatarCampoValor(2)}; " +
                    $"FCP R$ {ImpostoPartilha.ValorFundoCombatePobreza.FormatarCampoValor(2)}; " +
                    $"DIFAL da UF de origem R$ {ImpostoPartilha.ValorIcmsUFInicio.FormatarCampoValor(2)};";
            }
        }

        /// <summary>
        /// Empty whenever ValorTotalTributos is 0 or negative. For example, 0 yields "", while a
        /// positive total yields one "Valor total dos tributos R$ …;" sentence.
        /// </summary>
        public virtual string ObservacoesTotalAproximadoTributos
        {
            get
            {
                if (ValorTotalTributos <= 0)
                {
                    return string.Empty;
                }

                return $"Valor total dos tributos R$ {ValorTotalTributos.FormatarCampoValor(2)};";
            }
        }

        /// <summary>
        /// Concatenates, with no separator, the contributor notes, the DIFAL text and the tax-total
        /// text, then appends " Placa: …" only when Modal is a RodoviarioCteOs with a plate. For
        /// example, notes "Frágil", no partilha, a positive tax total and no plate give "Frágil"
        /// followed directly by the tax sentence. The result passes through
        /// HelperString.IsEmptyUseNull.
        /// </summary>
        public virtual string ObservacoesInteresseContribuiteEDifal
        {
            get
            {
                string observacoes = "";

                if (!string.IsNullOrWhiteSpace(ObservacoesInteresseContribuinte))
                    observacoes += ObservacoesInteresseContribuinte;

                if (!string.IsNullOrWhiteSpace(ObservacoesDifal))
                    observacoes += ObservacoesDifal;

                if (!string.IsNullOrEmpty(ObservacoesTotalAproximadoTributos))
                    observacoes += ObservacoesTotalAproximadoTributos;

                var rodoviarioCteOs = Modal as RodoviarioCteOs;

                if (rodoviarioCteOs != null && !string.IsNullOrEmpty(rodoviarioCteOs.PlacaVeiculo))
                    observacoes += $" Placa: {rodoviarioCteOs.PlacaVeiculo}";

                return HelperString.IsEmptyUseNull(observacoes);
            }
        }

        public virtual string ObservacoesCteGlobalizado
        {
            get
            {
                return null;
            }
        }

        public virtual string ObservacoesInteresseFisco
        {
            get;
            protected set;
        }
        public virtual IModal Modal
        {
            get;
            protected set;
        }

        public virtual SituacaoMovimentacao Situacao
        {
            get;
            protected set;
        }

        /// <summary>
        /// Backing list for the history, and the only store that IncluirHistorico,
        /// ProcessarHistorico and RemoverHistoricoTransmitido modify.
        /// </summary>
        private List<Historico> _historicos;
        public virtual IEnumerable<Historico> Historicos
        {
            get
            {
                // Each read returns a fresh ordering by DataHora. OrderBy is stable, so entries
                // with equal timestamps keep their insertion order.
                return _historicos.OrderBy(x => x.DataHora);
            }
            protected set
            {
                // Materializes the incoming sequence with ToList, so later changes to the list go
                // to the new list rather than to the assigned enumerable.
                _historicos = value.ToList();
            }
        }

        /// <summary>
        /// The latest entry by DataHora. Last throws InvalidOperationException when the history is
        /// empty.
        /// </summary>
        public virtual Historico Historico => Historicos.Last();

        /// <summary>
        /// Returns this for chaining. Each call with a positive number adds that number to the
        /// search information, so renumbering adds a new entry for every positive number assigned.
        /// </summary>
        public virtual ConhecimentoTransporteEletronico SetarNumero(long numero)
        {
            Numero = numero;

            if (numero > 0)
            {
                AdicionarInformacaoPesquisa(Numero.ToString());
            }

            return this;
        }

        public virtual ConhecimentoTransporteEletronico SetarTipoCte(TipoCte tipoCte)
        {
            Tipo = tipoCte;

            return this;
        }

        /// <summary>
        /// Replaces the whole history with the given entries, but a null or empty input leaves the
        /// existing history untouched. Situacao is not recomputed here, which is why Atualizar
        /// calls IncluirHistorico right afterwards.
        /// </summary>
        public virtual void ProcessarHistorico(IEnumerable<Historico> historicos)
        {
            var historicosLista = HelperIEnumerable.ToListEmptyWhenNull(historicos);

            if (!historicosLista.Any())
                return;

            if (HelperObject.IsNull(_historicos))
                _historicos = new List<Historico>();

            _historicos.Clear();

            _historicos.AddRange(historicosLista);
        }

        /// <summary>
        /// Offers the same entry to every handler in a fixed order. Each handler returns
        /// immediately unless the entry's status is of its type, so only a matching handler acts,
        /// and a status with no handler, such as Aguardando or Denegado, is ignored.
        /// </summary>
        public virtual void AdicionarHistorico(Historico historico)
        {
            AdicionarHistoricoTransmitido(historico);
            AdicionarHistoricoAutorizado(historico);
            AdicionarHistoricoRejeitado(historico);
            AdicionarHistoricoContingencia(historico);
            AdicionarHistoricoConcluido(historico);
            AdicionarHistoricoCancelado(historico);
        }

        /// <summary>
        /// Records the entry only when its status code equals the current Situacao code, so
        /// Situacao keeps the same code. The rejection-event flag is set when the entry is a
        /// HistoricoRejeicaoEvento.
        /// </summary>
        public virtual void AdicionarHistoricoSemAlterarSituacao(Historico historico)
        {
            if (Situacao.Codigo != historico.SituacaoMovimentacao.Codigo)
                return;

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao, rejeicaoEvento: historico is HistoricoRejeicaoEvento);
        }

        /// <summary>
        /// Allowed only from Concluido; any other current status throws with its description in the
        /// message. The history is appended before the installments are cancelled and the event is
        /// raised, so if CancelarParcelas throws, the Cancelado entry is already recorded.
        /// </summary>
        private void AdicionarHistoricoCancelado(Historico historico)
        {
            if (!HelperObject.Is<Cancelado>(historico.SituacaoMovimentacao))
                return;

            AssertionConcern.AssertArgumentTrue(HelperObject.Is<Concluido>(Situacao), $"{GetType().Name} {Situacao.Descricao.ToLower()} não pode ser cancelado.");

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);

            PagamentoRecebimento?.CancelarParcelas(historico.NomeUsuario, null);

            DomainEvent.Raise(new CancelouConhecimentoTransporteEvent(this));
        }

        private void AdicionarHistoricoRejeitado(Historico historico)
        {
            if (!HelperObject.Is<Rejeitado>(historico.SituacaoMovimentacao))
                return;

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        /// <summary>
        /// The entry must be a HistoricoTransmitido, because the receipt number and environment
        /// type are read from it and stored. The XML is passed as null.
        /// </summary>
        private void AdicionarHistoricoTransmitido(Historico historico)
        {
            if (!HelperObject.Is<Transmitido>(historico.SituacaoMovimentacao))
                return;

            var historicoTransmitido = HelperObject.To<HistoricoTransmitido>(historico);

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao, null, historicoTransmitido.NumeroRecibo, historicoTransmitido.TipoAmbiente);
        }

        /// <summary>
        /// The entry must be a HistoricoAutorizado, because the XML and protocol number are taken
        /// from it. The receipt number and environment are passed as zero.
        /// </summary>
        private void AdicionarHistoricoAutorizado(Historico historico)
        {
            if (!HelperObject.Is<Autorizado>(historico.SituacaoMovimentacao))
                return;

            var historicoAutorizado = HelperObject.To<HistoricoAutorizado>(historico);

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao, historicoAutorizado.Xml, 0, 0, historicoAutorizado.NumeroProtocolo);
        }

        /// <summary>
        /// The Concluido entry is always recorded. When the payer kind is Expedidor, the method
        /// stops there, so no installments are effected or settled and no
        /// EfetivouConhecimentoTransporteEvent is raised. Otherwise, the installments are effected
        /// with Numero as text, the à-vista ones are settled, and the event is raised.
        /// </summary>
        private void AdicionarHistoricoConcluido(Historico historico)
        {
            if (!HelperObject.Is<Concluido>(historico.SituacaoMovimentacao))
                return;

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);

            if (TipoTomador == TipoTomador.Expedidor)
                return;

            PagamentoRecebimento.EfetivarParcelas(historico.NomeUsuario, Numero.ToString(), false);
            PagamentoRecebimento.QuitarParcelasAVista(historico.NomeUsuario, false);

            DomainEvent.Raise(new EfetivouConhecimentoTransporteEvent(this));
        }

        private void AdicionarHistoricoContingencia(Historico historico)
        {
            if (!HelperObject.Is<Contingencia>(historico.SituacaoMovimentacao))
                return;

            IncluirHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        /// <summary>
        /// Builds the entry through the HistoricoFactory fluent chain, appends it, and makes its
        /// status the current Situacao. Within this class, only this method and
        /// RemoverHistoricoTransmitido change Situacao.
        /// </summary>
        private void IncluirHistorico(SituacaoMovimentacao situacaoMovimentacao, string nomeUsuario, string observacao, string xml = null, long numeroRecibo = 0, int tipoAmbiente = 0, string numeroProtocolo = null, bool rejeicaoEvento = false)
        {
            var historico = FluentFactory<HistoricoFactory>.Init()
                .SetarSituacaoMovimentacao(situacaoMovimentacao)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(observacao)
                .SetarNumeroRecibo(numeroRecibo)
                .SetarTipoAmbiente(tipoAmbiente)
                .SetarNumeroProtoloco(numeroProtocolo)
                .SetarXml(xml)
                .RejeicaoEvento(rejeicaoEvento)
                .Criar();

            _historicos.Add(historico);

            Situacao = historico.SituacaoMovimentacao;
        }

        /// <summary>
        /// Lists the manual transitions: Cancelado only when the document is Concluido. Every other
        /// status yields an empty list.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();

                if (HelperObject.Is<Concluido>(Situacao))
                {
                    situacoes.Add(new Cancelado());
                }

                return situacoes;
            }
        }

        /// <summary>
        /// The current instance must still be Aguardando, and it is not modified. Its history
        /// replaces the one-entry history that the replacement's constructor created, and then
        /// "Editado" is appended. For example, [Incluído] becomes [Incluído, Editado] on the
        /// returned instance, which the caller must persist in place of this one.
        /// </summary>
        public virtual ConhecimentoTransporteEletronico Atualizar(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, string nomeUsuario)
        {
            AssertionConcern.AssertArgumentTrue(HelperObject.Is<Aguardando>(Situacao), $"{GetType().Name} {Situacao.Descricao} não pode ser atualizado.");
            AssertionConcern.AssertArgumentNotNull(conhecimentoTransporteEletronico, string.Format(Messages.exception_NaoPodeSerNulo, nameof(conhecimentoTransporteEletronico), GetType().Name));

            conhecimentoTransporteEletronico.ProcessarHistorico(Historicos);

            conhecimentoTransporteEletronico.IncluirHistorico(new Aguardando(), nomeUsuario, "Editado");

            return conhecimentoTransporteEletronico;
        }

        public virtual void SetarChaveAcesso(string chaveAcesso) => ChaveAcesso = chaveAcesso;

        /// <summary>
        /// Maps Concluido to Regular, Denegado to Denegado and Cancelado to Cancelada. Every other
        /// status, including Aguardando, Transmitido and Rejeitado, falls through to DenegadaDPEC.
        /// </summary>
        public virtual SituacaoDocumento ObterSituacaoFortesFiscal()
        {
            if (HelperObject.Is<Concluido>(Situacao))
            {
                return SituacaoDocumento.Regular;
            }
            else if (HelperObject.Is<Denegado>(Situacao))
            {
                return SituacaoDocumento.Denegado;
            }
            else if (HelperObject.Is<Cancelado>(Situacao))
            {
                return SituacaoDocumento.Cancelada;
            }

            return SituacaoDocumento.DenegadaDPEC;
        }

        /// <summary>
        /// Compares lower-cased history observations. The result is false unless some observation
        /// contains "denegada", and then true if any observation, not necessarily the same one,
        /// contains one of the listed codes. For example, entries "Denegada" and "Rejeição 301"
        /// give true. A null observation would throw on ToLower.
        /// </summary>
        public virtual bool Denegado
        {
            get
            {
                if (!Historicos.Any(x => x.Observacao.ToLower().Contains("denegada")))
                {
                    return false;
                }
                else if (Historicos.Any(x => x.Observacao.ToLower().Contains("110")))
                {
                    return true;
                }
                else if (Historicos.Any(x => x.Observacao.ToLower().Contains("205")))
                {
                    return true;
                }
                else if (Historicos.Any(x => x.Observacao.ToLower().Contains("301")))
                {
                    return true;
                }
                else if (Historicos.Any(x => x.Observacao.ToLower().Contains("302")))
                {
                    return true;
                }
                else if (Historicos.Any(x => x.Observacao.ToLower().Contains("302")))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Removes only entries whose exact type is HistoricoTransmitido, so subclasses remain.
        /// Situacao is then taken from the last remaining entry in list insertion order, not
        /// DataHora order, and becomes null when no entries remain.
        /// </summary>
        public virtual void RemoverHistoricoTransmitido()
        {
            _historicos.RemoveAll(a => HelperObject.IsExactlyObject<HistoricoTransmitido>(a));

            Situacao = _historicos?.LastOrDefault()?.SituacaoMovimentacao;
        }

        /// <summary>
        /// True exactly when other-services data is present, which is the case in which the
        /// constructor skipped the destinatario, expedidor, recebedor and cargo checks.
        /// </summary>
        public virtual bool isOutrosServicos => HelperObject.IsNotNull(ConhecimentoTransporteEletronicoOutrosServicos);
    }
}
