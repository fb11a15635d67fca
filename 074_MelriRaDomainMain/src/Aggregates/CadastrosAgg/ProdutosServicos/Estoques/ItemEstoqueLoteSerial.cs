/*
 * Models a stock lot that holds individual serial items in the base list, along with a lot number,
 * fabrication and expiry dates, and a block/unblock history. The constructor validates the number
 * and fabrication date, then loads the history through ProcessarHistorico, which Atualizar also
 * calls to replace it. The newest history entry decides Bloqueado. Seriais, the label text and
 * quantity validation all consider only serial items with quantity above zero. Criar rebuilds the
 * lot around a new set of items while keeping its Id, number, dates and history.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using Resources;

    /// <summary>
    /// Respresenta um lote de um produto que contem seriais. Ou seja, um lote não deve conter mais de um código para um mesmo produto.
    /// </summary>
    public class ItemEstoqueLoteSerial : ItemEstoqueBase, IItemEstoqueLote {
        #region Constructors
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="numero"></param>
        /// <param name="dataFabricacao"></param>
        /// <param name="dataValidade"></param>
        /// <param name="seriais"> Deve ser uma coleção de seriais </param>
        /// <param name="motivosBloqueioDesbloqueio"></param>
        /// <param name="id"></param>
        public ItemEstoqueLoteSerial(
            string numero,
            DateTime dataFabricacao,
            DateTime dataValidade,
            IEnumerable<ItemEstoqueSerial> seriais,
            IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio,
            ObjectId id = new ObjectId())
            : base (seriais,id) {
                // The number must be 1 to 30 characters and the fabrication date must not be
                // DateTime.MinValue; the expiry date is not checked.
                AssertionConcern.AssertArgumentLength(numero, 1, 30, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
                AssertionConcern.AssertArgumentNotEquals(dataFabricacao, DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataFabricacao", GetType().Name));

                // Created here so that a lot built without history exposes an empty sequence
                // rather than null.
                _motivosBloqueioDesbloqueio = new List<HistoricoLote>();
                Numero = numero;
                DataFabricacao = dataFabricacao;
                DataValidade = dataValidade;

                ProcessarHistorico(motivosBloqueioDesbloqueio);
            }

        /// <summary>
        /// Leaves the history field null, so MotivosBloqueioDesbloqueio returns null and Bloqueado
        /// returns false until history is processed.
        /// </summary>
        public ItemEstoqueLoteSerial() : base () {}
        #endregion

        #region Properties Publicas
        public virtual string Numero { get; protected set; }
        public virtual DateTime DataFabricacao { get; protected set; }
        public virtual DateTime DataValidade { get; protected set; }

        /// <summary>
        /// Verifica o último desbloqueio
        /// </summary>
        public virtual bool Bloqueado {
            get {
                // History is read newest first, so the latest entry's Bloqueado flag wins; with no
                // entries, or no history at all, the lot counts as unblocked.
                return MotivosBloqueioDesbloqueio?.FirstOrDefault()?.Bloqueado ?? false;
            }
        }

        private List<HistoricoLote> _motivosBloqueioDesbloqueio;

        public virtual IEnumerable<HistoricoLote> MotivosBloqueioDesbloqueio {
            // Returns a fresh ordering by descending date instead of the stored list, so callers
            // cannot add entries to the history through this property.
            get { return _motivosBloqueioDesbloqueio?.OrderByDescending(x => x.Data); }
            protected set {
                // Copies the incoming sequence into a new list.
                _motivosBloqueioDesbloqueio = value.ToList();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adiciona ou atualiza um histórico do lote no histórico atual.
        /// </summary>
        /// <param name="historicos"></param>
        public virtual void ProcessarHistorico(IEnumerable<HistoricoLote> historicos) {
            List<HistoricoLote> lstNovoHistorico = historicos.ToListEmptyWhenNull();
            // Input with no entries returns early and keeps the current history.
            if (!lstNovoHistorico.Any()) {
                return;
            }

            if (_motivosBloqueioDesbloqueio.IsNull()) {
                _motivosBloqueioDesbloqueio = new List<HistoricoLote>();
            }

            // Replaces rather than merges: with stored entries A and B and input C, the history
            // becomes just C.
            _motivosBloqueioDesbloqueio.Clear();
            _motivosBloqueioDesbloqueio.AddRange(lstNovoHistorico);
        }

        #region Seriais
        /// <summary>
        /// Retorna a lista de seriais do lote.
        /// </summary>
        public virtual IEnumerable<ItemEstoqueSerial> Seriais {
            // Only serial items with quantity above zero count, so a serial at 0 no longer appears
            // in the lot.
            get { return Lista.OfType<ItemEstoqueSerial>().Where(x => x.Quantidade > decimal.Zero); }
        }
        #endregion

        public virtual bool VerificarAlteracoes(IItemEstoqueLote itemBase) {
            if (itemBase.IsNull()) {
                return false;
            }

            // Dates are compared by day only and history only by entry count, so a history of the
            // same length with different entries reports no change.
            if (itemBase.DataFabricacao.Date.Equals(DataFabricacao.Date) &&
                itemBase.DataValidade.Date.Equals(DataValidade.Date) &&
                itemBase.Numero.Equals(Numero) &&
                itemBase.MotivosBloqueioDesbloqueio.Count() == MotivosBloqueioDesbloqueio.Count()) {
                    return false;
            }
            return true;
        }

        public virtual void Atualizar(IItemEstoqueLote item) {
            if (item.IsNull()) {
                return;
            }

                // The number is always taken from the source; an empty source history leaves the
                // current history in place.
                Numero = item.Numero;
            if (item.DataFabricacao.IsNotNull()) {
                DataFabricacao = item.DataFabricacao;
            }

            if (item.DataValidade.IsNotNull()) {
                DataValidade = item.DataValidade;
            }

            ProcessarHistorico(item.MotivosBloqueioDesbloqueio);
        }

        /// <summary>
        /// Sobre-escreve a forma como será mostrado na etiqueta de código de barras.
        /// </summary>
        /// <returns></returns>
        public override string ObterInformacoesAdicionaisProduto() {
            // A lot with no positive-quantity serials puts nothing on the label.
            if (!Seriais.Any()) {
                return string.Empty;
            }

            // Example: lot L1 with serials S1 and S2 yields "Lote: L1 Fab.: … Val.: … Seriais: S1;
            // S2; ", with the dates in the inverted format.
            return
                $"Lote: {Numero} " + $"Fab.: {DataFabricacao.FormatarData(FormatoData.Invertida)} " +
                              $"Val.: {DataValidade.FormatarData(FormatoData.Invertida)} " +
                              $"Seriais: {string.Join("; ", Seriais.Select(x => x.Codigo))}; ";
        }


        public override IItemEstoque Criar<T>(T value) {
            // A value that is not a sequence of stock items gives a lot with no serials, and
            // OfType drops any non-serial items.
            IEnumerable<IItemEstoque> itens = value as IEnumerable<IItemEstoque> ?? Enumerable.Empty<ItemEstoqueSerial>();

            return new ItemEstoqueLoteSerial(Numero, DataFabricacao, DataValidade, itens.OfType<ItemEstoqueSerial>(), MotivosBloqueioDesbloqueio, Id);
        }

        public override string ToDescricao() {
            return $"Lote nº {Numero}";
        }

        /// <summary>
        /// Valida a quantidade para faturar verificando se há saldo positivo e se há quantidade suficiente.
        /// </summary>
        /// <param name="podeVenderComSaldoNegativoMasQuantidadeSuficiente"></param>
        /// <param name="validarSaldo"></param>
        public virtual void ValidarQuantidadeFaturar(decimal quantidadeSolicitada, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo) {
            // Each positive-quantity serial is validated against the full requested quantity, not
            // a share of it.
            foreach (ItemEstoqueSerial serial in Lista.OfType<ItemEstoqueSerial>().Where(serial => serial.Quantidade > decimal.Zero)) {
                serial.ValidarQuantidadeFaturar(quantidadeSolicitada, podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
            }
        }
        #endregion
    }
}
