namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    using System;

    [CollectionName("ValesPresente")]
    public class ValePresente : Entity, IEntityEmpresa
    {
        #region Propriedades
        /// <summary>
        /// Empresa que cadastrou o Vale Presente
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Numero do vale a presente, unico
        /// </summary>
        [UniqueProperty("Documento")]
        public virtual string Documento { get; protected set; }

        /// <summary>
        /// Id da pesssoa que comprou o Vale Presente
        /// </summary>
        public virtual ObjectId AdquirenteId { get; protected set; }

        /// <summary>
        /// Valor do Vale Presente
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        /// <summary>
        /// Nome do Usuario que efetuou o registro do vale presente
        /// </summary>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Recebimento 
        /// </summary>
        public virtual IPagamentoRecebimento Recebimento { get; protected set; }

        /// <summary>
        /// Indica se o Vale presente criou um contra vale
        /// </summary>
        public virtual string ContraValeCriado { get; set; }

        /// <summary>
        /// Indica se o Vale Presente foi gerado por um contra vale
        /// </summary>
        public virtual string ValeOrigem { get; set; }

        /// <summary>
        /// Registro de cancelamento da Vale Presente
        /// </summary>
        public virtual ValePresenteCancelamento Cancelamento { get; protected set; }
        
        /// <summary>
        /// Movimentação de origem do Vale Presente
        /// </summary>
        public virtual ValePresenteMovimentacao Movimentacao { get; protected set; }

        /// <summary>
        /// Quitação do Vale Presente
        /// </summary>
        public virtual ValePresenteQuitacao Quitacao { get; protected set; }

        /// <summary>
        /// Efetivação do Vale Presente
        /// </summary>
        public virtual ValePresenteEfetivacao Efetivacao { get; protected set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Parameterless constructor with no checks; Documento, Recebimento and the other fields
        /// stay at their defaults until they are set.
        /// </summary>
        public ValePresente()
        {
        }

        private string ObterNovoDocumento()
        {
            
                // Year and day come from DataInclusao; the inherited base constructor runs before
                // this is called, so the value is whatever it set there.
                var date = DataInclusao;
                var year = date.Year;
                var day = date.DayOfYear;
                var guid = Guid.NewGuid().ToString();

                // An existing Documento is kept, so calling this again never replaces a code that
                // is already stored.
                if (!string.IsNullOrEmpty(Documento))
                {
                    return Documento;
                }
                else
                {
                    // Code is "VP" + year + day of year, both without padding, + the last 4
                    // characters of a new GUID in upper case. Day 5 of 2024 with a GUID ending
                    // "3fa9" gives "VP202453FA9", and day 53 of 2024 gives "VP2024533FA9", so
                    // different dates can share a prefix and only the 4 random characters tell
                    // codes apart.
                    return "VP" + year + "" + day +
                            HelperString.CopiarTexto(guid, Sentido.Direita, 4)
                           .ToUpper();
                }
        }

        /// <summary>
        /// Cria uma nova instancia de registro de vale presente a partir de uma venda de presente, saída de gerencia de cartão.
        /// </summary>
        /// <param name="empresaReferencia"></param>
        /// <param name="adquirente"></param>
        /// <param name="valor"></param>
        /// <param name="nomeUsuario"></param>
        /// <param name="recebimento"></param>
        /// <param name="documento"></param>
        /// <param name="ativo"></param>
        public ValePresente(ObjectId empresaReferencia,
                            Pessoa adquirente,
                            decimal valor,
                            string nomeUsuario,
                            IPagamentoRecebimento recebimento,
                            string documento,
                            string contraValeCriado,
                            string valeOrigem,
                            bool ativo = true,
                            TimeSpan versao = default(TimeSpan),
                            ObjectId id = default(ObjectId))
            : base (ativo, versao, id)
        {
            // All arguments are checked before any property is set, so an invalid call leaves no
            // partially filled object.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Empresa", GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(adquirente), string.Format(Messages.exception_Invalido, "Adquirente", GetType().Name));

            // Zero and negative values are rejected; a voucher must have a positive value.
            AssertionConcern.AssertArgumentFalse(valor <= 0, string.Format(Messages.exception_Invalido, "Valor", GetType().Name));

            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(nomeUsuario), string.Format(Messages.exception_Invalido, "NomeUsuario", GetType().Name));

            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(recebimento), string.Format(Messages.exception_Invalido, "Recebimento", GetType().Name));

            // The generated code is used only when documento is null; an empty string is stored as
            // given and gets no code.
            Documento = documento ?? ObterNovoDocumento();
            ContraValeCriado = contraValeCriado;
            ValeOrigem = valeOrigem;
            EmpresaReferencia = empresaReferencia;
            // Only the buyer's Id is stored, not the Pessoa object.
            AdquirenteId = adquirente.Id;

            Valor = valor;
            Recebimento = recebimento;

            NomeUsuario = nomeUsuario;

            // Search information is added after Documento is assigned, so the generated or
            // supplied code is searchable along with the buyer's data and the value.
            AdicionarInformacaoPesquisa(adquirente.InformacoesPesquisa);
            // The value is added with the "n2" format, so it follows the current culture's
            // separators and always has two decimals.
            AdicionarInformacaoPesquisa(valor.ToString("n2"));
            AdicionarInformacaoPesquisa(Documento);
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Ativa a entidade 
        /// </summary>
        public virtual void SetarAtivo(bool ativo)
        {
            Ativo = ativo;
        }

        public virtual void Efetivar(string nomeUsuario)
        {
            // Recebimento is not null-checked here; the constructor asserts it, but an instance
            // built through the parameterless constructor can reach this with it unset.
            Recebimento.EfetivarParcelas(nomeUsuario, Documento, false);

            // The efetivacao record is created only after the parcels are effectivated, so an
            // exception from EfetivarParcelas leaves Efetivacao unchanged.
            Efetivacao = ValePresenteEfetivacao.Criar().ComNomeUsuario(nomeUsuario);
        }

        public virtual void SetarEfetivacao(ValePresenteEfetivacao efetivacao)
        {
            Efetivacao = efetivacao;
        }
        #endregion

        #region Métodos de domínio
        /// <summary>
        /// Cancela a entidade e grava o registro de cancelamento
        /// </summary>
        /// <param name="motivo">Motivo do Cancelamento</param>
        /// <param name="nomeUsuario">Nome do Usuario de Cancelamento</param>
        public virtual void Cancelar(string motivo, string nomeUsuario)
        {
            // Only the reason is checked; nomeUsuario is passed on without validation.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(motivo), string.Format(Messages.exception_Invalido, "Motivo", GetType().Name));
            // Each call replaces any earlier cancellation record.
            Cancelamento = ValePresenteCancelamento.Criar().ComNomeUsuario(nomeUsuario).ComMotivo(motivo);
        }
        
        /// <summary>
        /// Registra o pagamento de uma parcela do Vale Presente
        /// </summary>
        /// <param name="parcelaReferencia">Parcela</param>
        /// <param name="documento">Documento quitado</param>
        /// <param name="dataQuitacao">Data do pagamento</param>
        public virtual void RegistrarQuitacao(ObjectId parcelaReferencia, string documento, DateTime dataQuitacao)
        {
            // The text is built with a fixed "dd/MM/yyyy" date format and replaces any earlier
            // settlement.
            Quitacao = ValePresenteQuitacao.Criar().ComParcelaReferencia(parcelaReferencia).ComDocumentoToText(
                        string.Format("Quitação {0} quitado em {1:dd/MM/yyyy}", documento, dataQuitacao));
        }

        /// <summary>
        /// Registra a movimentação de negócio do Vale Presente
        /// </summary>
        /// <param name="movimentacaoId">Id da movimentação</param>
        /// <param name="origem">Origem da movimentação</param>
        /// <param name="numero">Número da movimentação</param>
        /// <param name="dataEmissao">Data de emissão da movimentação</param>
        public virtual void RegistrarMovimentacao(ObjectId movimentacaoId, TipoMovimentacao origem, long numero, DateTime dataEmissao)
        {
            // The origin text uses the description of the enum value, and any earlier movement
            // link is replaced.
            Movimentacao = ValePresenteMovimentacao.Criar().ComMovimentacaoReferencia(movimentacaoId)
                                                           .ComMovimentacaoToText(string.Format("{0} número {1} emitido em {2:dd/MM/yyyy}",
                                                                                                      HelperEnum.RetornarDescricao(origem),
                                                                                                      numero,
                                                                                                      dataEmissao));
        }
        
        /// <summary>
        /// Remove os registros de movimentação do Vale Presente
        /// </summary>
        public virtual void RemoverMovimentacao()
        {
            // Only the link to the movement is cleared; the voucher itself stays as it is.
            Movimentacao = null;
        }

        /// <summary>
        /// Remove os registros de quitação do Vale Presente
        /// </summary>
        public virtual void RemoverQuitacao()
        {
            // Only the settlement record is cleared; Efetivacao and Cancelamento stay as they are.
            Quitacao = null;
        }
        #endregion
    }
}
