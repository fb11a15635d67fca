/*
 * Models a stock lot, with a number and manufacture and expiry dates, whose stock is held by grid
 * items passed to the base class. Block state comes from a history list read newest first.
 * ProcessarHistorico replaces that list and is used by both the constructor and Atualizar. Criar
 * rebuilds the same lot around new grid children, and the text and billing checks work through
 * those children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DomainObject;

using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;

using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class ItemEstoqueLoteGrade : ItemEstoqueBase, IItemEstoqueLote
    {
        #region Construtores

        public ItemEstoqueLoteGrade
        (
            string numero,
            DateTime dataFabricacao,
            DateTime dataValidade,
            IEnumerable<IItemEstoqueGrade> grades,
            IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio,
            ObjectId id = default(ObjectId)
        )
            : base(grades, id)
        {
            // The list starts empty, so a lot built with null or empty history has no entries and
            // reads as unblocked.
            _motivosBloqueioDesbloqueio = new List<HistoricoLote>();
            // Numero must be 1 to 30 characters and the manufacture date must not be
            // DateTime.MinValue; DataValidade is taken without any check.
            AssertionConcern.AssertArgumentLength(numero, 1, 30, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            AssertionConcern.AssertArgumentNotEquals(dataFabricacao, DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataFabricacao", GetType().Name));
            Numero = numero;
            DataFabricacao = dataFabricacao;
            DataValidade = dataValidade;
            ProcessarHistorico(motivosBloqueioDesbloqueio);
        }
        #endregion

        #region Implementação de IItemEstoqueLote

        public virtual string Numero { get; protected set; }

        public virtual DateTime DataFabricacao { get; protected set; }

        public virtual DateTime DataValidade { get; protected set; }

        private List<HistoricoLote> _motivosBloqueioDesbloqueio;
        /// <summary>
        /// The first entry of the date-descending history decides. For example, with a block entry
        /// on day 1 and an unblock entry on day 5, the day 5 entry wins and the result is false. No
        /// history gives false.
        /// </summary>
        public virtual bool Bloqueado
        {
            get
            {
                if (MotivosBloqueioDesbloqueio != null)
                {
                    var historicoMaisRecente = MotivosBloqueioDesbloqueio
                        .FirstOrDefault();

                    if (historicoMaisRecente != null)
                        return historicoMaisRecente.Bloqueado;

                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Motivos pelo qual o lote foi desbloqueado/bloqueado
        /// </summary>
        public virtual IEnumerable<HistoricoLote> MotivosBloqueioDesbloqueio
        {
            get
            {
                // Sorts on every read and yields null while the field is null, as after the
                // parameterless constructor.
                return _motivosBloqueioDesbloqueio?.OrderByDescending(x => x.Data);
            }
            protected set
            {
                _motivosBloqueioDesbloqueio = value.ToList();
            }
        }

        /// <summary>
        /// Substitui os motivos de bloqueio/desbloqueio do lote
        /// </summary>
        public virtual void ProcessarHistorico(IEnumerable<HistoricoLote> historicos)
        {
            var listaHistorico = historicos.ToListEmptyWhenNull();
            // Null or empty input returns early, so existing history is kept rather than cleared;
            // only a non-empty list replaces it.
            if (!listaHistorico.Any())
                return;

            // The field can be null when the object was made with the parameterless constructor.
            if (_motivosBloqueioDesbloqueio.IsNull())
                _motivosBloqueioDesbloqueio = new List<HistoricoLote>();

            _motivosBloqueioDesbloqueio.Clear();
            _motivosBloqueioDesbloqueio.AddRange(listaHistorico);
        }

        /// <summary>
        /// Returns true at the first difference and false for null. Dates are compared by day only,
        /// ignoring time. History is compared by count alone, so the same number of different
        /// entries reads as unchanged.
        /// </summary>
        public virtual bool VerificarAlteracoes(IItemEstoqueLote itemBase)
        {
            if (itemBase.IsNull())
                return false;

            var dataFabricacao = itemBase.DataFabricacao.Date;
            if (!dataFabricacao.Equals(DataFabricacao.Date))
                return true;

            var dataValidade = itemBase.DataValidade.Date;
            if (!dataValidade.Equals(DataValidade.Date))
                return true;

            if (!itemBase.Numero.Equals(Numero))
                return true;

            return (itemBase.MotivosBloqueioDesbloqueio.Count() != MotivosBloqueioDesbloqueio.Count());
        }

        #endregion

        /// <summary>
        /// Atualizar só os campos propriedades do Lote/Serial 
        /// que não estão mapeadas para as mesmas propriedades de ItemEstoqueAgrupador
        /// </summary>
        public virtual void Atualizar(IItemEstoqueLote item)
        {
            if (item.IsNull())
                return;

            // Grid children and quantities are untouched here; the history is replaced only when
            // the incoming item has entries.
            Numero = item.Numero;
            DataFabricacao = item.DataFabricacao;
            DataValidade = item.DataValidade;
            ProcessarHistorico(item.MotivosBloqueioDesbloqueio);

        }

        public override void Processar(IEnumerable<IItemEstoque> itens)
        {
            // The base processes the items first, then each child in Lista processes the same
            // sequence.
            base.Processar(itens);
            foreach (IItemEstoque itemLista in Lista)
                itemLista.Processar(itens);
        }

        public override string ObterInformacoesAdicionaisProduto()
        {
            // Only grid children with a quantity entry whose EstoqueReferencia equals their Id are
            // listed; if there are none, the whole text is empty.
            var itensGrade = ObterItens().OfType<IItemEstoqueGrade>().Where(a => Quantidades.Any(est => est.EstoqueReferencia == a.Id));

            if (!itensGrade.Any())
                return string.Empty;

            // Each cell renders as column-row: quantity in n2 format, for example "Azul-P: 3.00; "
            // for 3 units, with separators depending on the current culture.
            return string.Format("Lote:{0} Fab.:{1} Val.:{2} ", this.Numero, this.DataFabricacao.FormatarData(FormatoData.DataCurta), this.DataValidade.FormatarData(FormatoData.DataCurta)) +
                string.Format("Grades: {0}", string.Join("", itensGrade.Select(a => string.Format("{0}-{1}: {2:n2}; ", a.Coluna.Descricao, a.Linha.Descricao, this.Quantidades.FirstOrDefault(est => est.EstoqueReferencia == a.Id)?.Quantidade))));
        }

        public override IItemEstoque Criar<T>(T value)
        {
            // A value that is not an item sequence gives a lot with no children, and non-grid
            // items are dropped; number, dates, history and Id are carried over.
            var itens = value as IEnumerable<IItemEstoque>;
            itens = itens ?? Enumerable.Empty<IItemEstoqueGrade>();
            return new ItemEstoqueLoteGrade(this.Numero, this.DataFabricacao, this.DataValidade, itens.OfType<IItemEstoqueGrade>(), MotivosBloqueioDesbloqueio, this.Id);
        }

        public override string ToDescricao()
        {
            return string.Format("Lote nº {0}", this.Numero);
        }

        public virtual void ValidarQuantidadeFaturar(decimal quantidadeSolicitada, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            // Only children with positive Quantidade are checked, and each one receives the full
            // requested quantity.
            var itens = Lista.OfType<IItemEstoqueGrade>().Where(serial => serial.Quantidade > decimal.Zero);

            foreach (var itemGrade in itens)
                itemGrade.ValidarQuantidadeFaturar(quantidadeSolicitada, podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
        }

        /// <summary>
        /// Leaves every field unset, including the history list, which the getters and
        /// ProcessarHistorico tolerate as null.
        /// </summary>
        public ItemEstoqueLoteGrade() { }
    }
}
