/*
 * Represents an outgoing service invoice (NFS-e) on top of the shared fiscal-document base,
 * holding its transmission data: access key, lot and RPS sequences, protocol and cancellation key.
 * Status changes are driven by history entries. SetarProtocolo records transmission,
 * SetarRejeitado clears the protocol, and Efetivar records authorization before running the base
 * effectivation. The overridden history hooks re-dispatch Inutilizado and Concluido entries
 * through the detailed AdicionarHistorico overload. The remaining helpers shape data for municipal
 * layouts and printed notes: CNAE and NBS codes by NFS-e standard, the generated access key, and
 * the payment-condition text.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;
using System.Collections.Generic;
using System.Linq;
using Concluido = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido;
using Transmitido = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Transmitido;
using Aguardando = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Aguardando;
using Rejeitado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Rejeitado;
using Autorizado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Autorizado;
using Cancelado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado;
using Inutilizado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class NotaFiscalServico : DocumentoFiscal, IMovimentacaoSaida, ITipoMovimento
    {
        #region Propriedades

        public override TipoMovimentacao Tipo { get { return TipoMovimentacao.SaidaNotaFiscalServico; } }
        public virtual DateTime DataHoraExecucao { get; protected set; }
        public virtual string ChaveAcesso { get; protected set; }
        public virtual long SequenciaLote { get; protected set; }
        public virtual long SequenciaRps { get; protected set; }
        public virtual string Protocolo { get; protected set; }
        public virtual string ChaveCancelamento { get; protected set; }
        public virtual ObjectId GestaoContratoReferencia { get; protected set; }
        public virtual bool DeveConsultarPorNumero { get; protected set; }
        public virtual DadosObra DadosObra { get; protected set; }
        public virtual DadosImovel DadosImovel { get; protected set; }
        public virtual DadosEvento DadosEvento { get; protected set; }
        public virtual bool VendaGovernamental { get; protected set; }
        public virtual OrgaoGovernamental OrgaoGovernamental { get; protected set; }
        public virtual TiposOperacao TipoOperacao { get; protected set; }
        public virtual IEnumerable<IDocumentoFiscalReferenciado> DocumentosFiscaisReferenciados { get; protected set; }
        public virtual TiposModoPrestacao TipoModoPrestacao { get; protected set; }
        public virtual TiposVinculoPrestacao TipoVinculoPrestacao { get; protected set; }
        public virtual TiposFomentoPrestador TipoFomentoPrestador { get; protected set; }
        public virtual TiposFomentoTomador TipoFomentoTomador { get; protected set; }
        public virtual TiposMovimentacaoBens TipoMovimentacaoBens { get; protected set; }
        public virtual TiposMdic TipoMdic { get; protected set; }

        #endregion

        #region Métodos

        #region Construtores

        public NotaFiscalServico()
        {

        }

        #endregion

        #region Setters

        public virtual void SetarChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
        }

        public virtual void SetarDeveConsultarPorNumero(bool deveConsultarPorNumero)
        {
            DeveConsultarPorNumero = deveConsultarPorNumero;
        }

        /// <summary>
        /// Clearing the protocol matters because SetarProtocolo ignores new values while one is
        /// already stored. Call this first when a fresh protocol must be accepted.
        /// </summary>
        public virtual NotaFiscalServico LimparProtocolo()
        {
            Protocolo = string.Empty;
            return this;
        }

        #endregion

        #region ITipoMovimentacao

        /// <summary>
        /// This is a no-op for null or empty input, and also when a protocol already exists, so
        /// only the first non-empty protocol is kept. Only that first accepted call adds a
        /// Transmitido history entry, tagged as homologation or production.
        /// </summary>
        public virtual NotaFiscalServico SetarProtocolo(string protocolo, bool homologacao, string nomeUsuario)
        {
            if (string.IsNullOrEmpty(protocolo))
                return this;

            if (!string.IsNullOrEmpty(Protocolo))
                return this;

            Protocolo = protocolo;

            AdicionarHistorico(new Transmitido(), nomeUsuario, "Protocolo: " + protocolo, tipoSituacao: homologacao ? TipoSituacao.Homologacao : TipoSituacao.Producao);

            return this;
        }

        /// <summary>
        /// Unlike SetarProtocolo, this always clears the protocol, so a later retransmission can
        /// store its new protocol. It then logs the rejection message as a Rejeitado history entry.
        /// </summary>
        public virtual NotaFiscalServico SetarRejeitado(string mensagem, bool homologacao, string nomeUsuario)
        {
            Protocolo = string.Empty;

            AdicionarHistorico(new Rejeitado(), nomeUsuario, mensagem, tipoSituacao: homologacao ? TipoSituacao.Homologacao : TipoSituacao.Producao);
            return this;
        }

        #endregion

        /// <summary>
        /// Aguardando or Transmitido allows Concluido and Inutilizado. Concluido or Autorizado
        /// allows only Cancelado. Any other status yields an empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var lista = new List<SituacaoMovimentacao>();

                if (Situacao.Is<Aguardando>() ||
                     Situacao.Is<Transmitido>())
                    lista.AddRange(new SituacaoMovimentacao[]
                    {
                        new Concluido(),
                        new Inutilizado()
                    });

                if (Situacao.Is<Concluido>() ||
                    Situacao.Is<Autorizado>())
                    lista.Add(new Cancelado());

                return lista;
            }
        }

        public virtual string NumeroAleatorio
        {
            get
            {
                return ChaveAcesso.CopiarTexto(Sentido.Esquerda, 9);
            }
        }

        /// <summary>
        /// The base copies the common state first, and then the lot and RPS sequences are copied
        /// onto the target. The casts throw InvalidCastException if the target is not a
        /// NotaFiscalServico.
        /// </summary>
        public override Movimentacao Atualizar(Movimentacao movimentacao, string nomeUsuario)
        {
            base.Atualizar(movimentacao, nomeUsuario);

            #region Propriedades

            ((NotaFiscalServico)movimentacao).SequenciaLote =
                SequenciaLote;

            ((NotaFiscalServico)movimentacao).SequenciaRps =
                SequenciaRps;

            #endregion

            return movimentacao;
        }

        #region Setters

        public virtual void SetarSequenciaLote(long sequenciaLote)
        {
            SequenciaLote = sequenciaLote;
        }

        public virtual void SetarSequenciaRps(long sequenciaRps)
        {
            SequenciaRps = sequenciaRps;
        }

        #endregion

        #region Desefeitos

        /// <summary>
        /// The Autorizado entry, carrying the verification code and authorization date, is added
        /// before base.Efetivar. That way the effectivation runs with the authorization already in
        /// the history.
        /// </summary>
        public virtual void Efetivar(string nomeUsuario, RetornoConsultaLote retornoConsultaLote)
        {
            AdicionarHistorico(new Autorizado(), nomeUsuario, "Código da verificação: " + retornoConsultaLote.CodigoVerificacao, codigoVerificacao: retornoConsultaLote.CodigoVerificacao, dataAutorizacao: retornoConsultaLote.DataAutorizacao);

            base.Efetivar(nomeUsuario);
        }

        /// <summary>
        /// Every parcel gets the invoice number as its document before being effectivated without
        /// automatic settlement. The à vista parcels are then settled with verificarPagamentoAVista
        /// false. Each parcel must be a ParcelaPersistencia, or the cast throws.
        /// </summary>
        public override void EfetivarPagamentoRecebimento(string nomeUsuario)
        {
            foreach (var parcela in (PagamentoRecebimento as IPagamentoRecebimento).Parcelas)
                ((ParcelaPersistencia)parcela).SetarDocumentoForcado(Numero.ToString());

            (PagamentoRecebimento as IPagamentoRecebimento).EfetivarParcelas(nomeUsuario, Numero.ToString(), quitarAutomaticamente: false);

            (PagamentoRecebimento as IPagamentoRecebimento).QuitarParcelasAVista(nomeUsuario, verificarPagamentoAVista: false);
        }

        #endregion

        /// <summary>
        /// Runs the base storage first, so the hook below sees the entry already added.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);

            #region Executar ao adicionar novo histórico

            ExecutarAoAdicionarNovoHistorico(historico);

            #endregion
        }

        #region Eventos

        /// <summary>
        /// Only Inutilizado entries are handled here; anything else returns at once. If the current
        /// Situacao is already Inutilizado, the assertion fails with a message naming the type and
        /// its status. Otherwise the entry is re-added through the detailed overload using its user
        /// and observation.
        /// </summary>
        private void ExecutarAoAdicionarNovoHistorico(Historico historico)
        {
            #region Inutilizado

            if (!historico.SituacaoMovimentacao.Is<Inutilizado>())
                return;

            AssertionConcern.AssertArgumentFalse(Situacao.Is<Inutilizado>(), string.Format("{0} {1} não pode ser inutilizado.", GetType().Name, Situacao.Descricao.ToLower()));

            AdicionarHistorico(historico.SituacaoMovimentacao,
                               historico.NomeUsuario,
                               historico.Observacao);

            #endregion
        }

        #endregion

        /// <summary>
        /// Entries other than Concluido are ignored. A Concluido entry is re-added through the
        /// detailed overload with its own user and observation.
        /// </summary>
        protected override void Concluir(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Concluido>()) return;

            AdicionarHistorico(historico.SituacaoMovimentacao,
                historico.NomeUsuario,
                historico.Observacao);
        }

        /// <summary>
        /// The key is built as 2-digit IBGE state code, 14-digit CNPJ, 2-digit model, 3-character
        /// series, 9-digit number and 9-digit random part, for 39 characters in total. For example,
        /// series "a" becomes "A00" and number 123 becomes "000000123".
        /// </summary>
        public virtual NotaFiscalServico GerarChaveAcesso()
        {
            // Random.Next excludes its upper bound, so the value lies between 1 and 999999998
            // before being formatted to nine characters.
            var numeroAzar = new Random().Next(1, 999999999).ToStringLeftZero(9);
            SetarChaveAcesso(
                $"{Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge:00}" +
                $"{Empresa.Cnpj.RemoveCaracteresAlfanumerico().PreencherComCaractereEsquerda(14, '0')}" +
                $"{Modelo.Modelo.PreencherComCaractereEsquerda(2, '0')}" +
                $"{Serie.ToUpper().PreencherComCaractereDireita(3, '0')}" +
                $"{Numero:000000000}" +
                $"{numeroAzar}");

            return this;
        }

        /// <summary>
        /// Returns the CNAE as the chosen standard expects. Abrasf and BHISS use the service item's
        /// code padded to 7 digits, so 6201500 gives "6201500". GINFES pads to 9, giving
        /// "006201500". IPM, Equiplano, Tecnosist, Conam and Centi append the CBO to a positive
        /// code, or fall back to the company CNAE digits. Sigiss uses the item's municipal tax
        /// code. Syssoft, Fiorilli and FlexJr return an empty string.
        /// </summary>
        public virtual string ObterCodigoCnae(PadraoNfse padraoNfse, IItem item)
        {
            int? resultado = null;
            ServicoHistorico servico;

            switch (padraoNfse)
            {
                case PadraoNfse.Abrasf:
                case PadraoNfse.BHISS:
                    // When the item is not a service, control breaks out with resultado still
                    // null, so the method returns null.
                    if (item?.ProdutoServico as ServicoHistorico != null)
                        return ((ServicoHistorico)item.ProdutoServico).Cnae?.Codigo.ToString().PadLeft(7, '0');

                    break;

                case PadraoNfse.GINFES:
                    if (item == null) break;

                    servico = item.ProdutoServico as ServicoHistorico;
                    if (servico?.Cnae != null)
                        resultado = servico.Cnae.Codigo;
                    break;

                case PadraoNfse.IPM:
                case PadraoNfse.Equiplano:
                case PadraoNfse.Tecnosist:
                case PadraoNfse.Conam:
                case PadraoNfse.Centi:
                    servico = item?.ProdutoServico as ServicoHistorico;
                    if (servico?.Cnae?.Codigo > 0)
                        return string.Format("{0}{1}", servico.Cnae.Codigo, servico.Cbo);

                    return Empresa.Cnae.ApenasNumeros();

                case PadraoNfse.Sigiss:
                    return item.To<IItemDocumentoFiscalServico>().CodigoTributacaoMunicipio;

                case PadraoNfse.Syssoft:
                case PadraoNfse.Fiorilli:
                case PadraoNfse.FlexJr:
                    return string.Empty;

                // Any other standard returns the item's positive CNAE unpadded, or otherwise the
                // company CNAE reduced to digits.
                default:
                    servico = item?.ProdutoServico as ServicoHistorico;
                    if (servico?.Cnae?.Codigo > 0)
                        return servico.Cnae.Codigo.ToString();

                    return Empresa.Cnae.ApenasNumeros();
            }

            // Only the Abrasf/BHISS fall-through and GINFES reach this point. GINFES without a
            // service CNAE returns null here.
            if (resultado == null) return null;

            return resultado.Value.ToString().PadLeft(9, '0');
        }

        /// <summary>
        /// Código do NCM/NBS do item. No padrão de governo digital o código NBS é formatado
        /// como "9.9999.99.99".
        /// </summary>
        public virtual string ObterCodigoNbs(PadraoNfse padraoNfse, IItem item)
        {
            // Outside Tecnologia_Governamental the raw NCM/NBS code is returned, or null when item
            // is null.
            if (
                PadraoNfse.Tecnologia_Governamental != padraoNfse
            )
                return item?.NCMNBS.Codigo;

            #region GovDigital

            // A null item formats as "0.0000.00.00". A code such as "123456789" becomes
            // "1.2345.67.89". Convert.ToUInt64 throws on text that is not numeric.
            ulong resultado = item != null ?
                Convert.ToUInt64(item.NCMNBS.Codigo) : 0;

            return resultado.ToString("0\\.0000\\.00\\.00");

            #endregion
        }

        /// <summary>
        ///  O código de verificação registrado na autorização da NFS-e.
        /// </summary>
        public virtual string ObterCodigoVerificacao()
        {
            // Reads the first authorization entry in the history. It returns null when the invoice
            // has no such entry.
            return (Historicos.FirstOrDefault(x => x is HistoricoAutorizadoNFSe) as HistoricoAutorizadoNFSe)?.CodigoVerificacao;
        }

        public virtual void SetarChaveCancelamento(string chaveCancelamento)
        {
            ChaveCancelamento = chaveCancelamento;
        }

        /// <summary>
        /// Stamps the execution time from the local clock when the factory is started.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario)
                       .SetarDataHoraExecucao(DateTime.Now);
        }

        /// <summary>
        /// A single à vista parcel gives text such as "CONDIÇÃO DE PAGAMENTO: à vista
        /// &lt;species&gt;". The card network and card type are added when the parcel is an
        /// IParcelaRecebimentoTaxa. Otherwise the text lists each parcel as "1/2 Valor: ...
        /// Vencimento: dd/MM/yyyy", with currency in the current culture. Any exception yields an
        /// empty string.
        /// </summary>
        public virtual string ObterObservacaoPagamento()
        {
            try
            {
                var obs = "CONDIÇÃO DE PAGAMENTO:";

                if (((IPagamentoRecebimento)PagamentoRecebimento).Parcelas.Count() == 1 &&
                    ((IPagamentoRecebimento)PagamentoRecebimento).Parcelas.FirstOrDefault().AVista)
                {
                    var parcela = ((IPagamentoRecebimento)PagamentoRecebimento).Parcelas.FirstOrDefault();

                    obs += string.Format(" à vista {0}",
                                         parcela.EspeciePagamento.Descricao);

                    parcela.ToDo<IParcelaRecebimentoTaxa>(cartao =>
                                            obs += string.Format(" {0} {1}",
                                                                 cartao.DescricaoRede,
                                                                 cartao.ObterEspecieTipoCartao));
                }
                else
                {
                    var totalParcelas = ((IPagamentoRecebimento)PagamentoRecebimento).Parcelas.Count();

                    obs += $" {totalParcelas} parcelas - ";

                    foreach (var parcela in ((IPagamentoRecebimento)PagamentoRecebimento).Parcelas)
                    {
                        obs += string.Format("{0}/{1} Valor: {2:c2} Vencimento: {3:dd/MM/yyyy}",
                                             parcela.Ordem,
                                             totalParcelas,
                                             parcela.Valor,
                                             parcela.Vencimento);

                        // The separator is written only while Ordem is below the parcel count.
                        // With orders 1 to N, the last parcel therefore gets no trailing " | ".
                        if (totalParcelas > parcela.Ordem)
                            obs += " | ";
                    }
                }
                return obs;
            }
            catch (Exception)
            { return string.Empty; }
        }

        #endregion
    }
}
