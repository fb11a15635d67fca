namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System.Collections.Generic;
    using Aggregates.MovimentacoesAgg;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
    using Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Builds the remark records for one invoice: the invoice remark marked as not of tax interest,
    /// then one remark marked as of tax interest for each electronic fiscal document that has one.
    /// </summary>
    public class Registro2010Builder
    {
        #region Construtores

        private Registro2010Builder()
            : this(null)
        {
        }

        /// <summary>
        /// Construtor para inicializar um objeto do tipo <see cref="Registro2010Builder"/>.
        /// </summary>
        /// <param name="notafiscal">Nota fiscal a ser incluído os filhos.</param>
        private Registro2010Builder(NotaFiscal notafiscal)
            : base()
        {
            NotaFiscal = notafiscal;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns a new builder holding the same invoice, so each ComNotaFiscal call hands back a
        /// different instance from the one it was called on.
        /// </summary>
        protected virtual Registro2010Builder Build()
        {
            return new Registro2010Builder(NotaFiscal);
        }

        /// <summary>Cria um objeto do tipo <see cref="Registro2010Builder"/> para contrução da entidade sem a necessidade de "new".</summary>
        /// <returns><see cref="Registro2010Builder"/></returns>
        public static Registro2010Builder Criar()
        {
            return new Registro2010Builder();
        }

        /// <summary>
        /// Informa a nota fiscal a ser incluído os filhos.
        /// </summary>
        /// <returns></returns>
        public virtual Registro2010Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            // Sets the invoice on this instance as well as on the copy that is returned.
            NotaFiscal = notafiscal;

            return this.Build();
        }

        /// <summary>
        /// Retorna a lista de registros filhos do Registro 2010.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<Registro2010> CriarRegistro2010()
        {
            var registros1010 = new List<Registro2010>();

            // An empty or null remark adds no record, so the list can come back empty.
            if (!string.IsNullOrEmpty(NotaFiscal.Observacao))
                registros1010.Add(Registro2010.Criar().ComInteresseFisco(false).ComDescricao(NotaFiscal.Observacao));

            // Only runs for a DocumentoFiscalEletronico; documents with an empty tax-interest
            // remark are skipped.
            NotaFiscal.ToDo<DocumentoFiscalEletronico>(dfe =>
            {
                if (string.IsNullOrEmpty(dfe.ObservacaoInteresseFisco))
                    return;

                registros1010.Add(Registro2010.Criar().ComInteresseFisco(true).ComDescricao(dfe.ObservacaoInteresseFisco));
            });

            // The invoice remark, when present, always comes before the tax-interest one.
            return registros1010;
        }

        #endregion

        #region Atributos

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion
    }
}
