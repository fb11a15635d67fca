/*
 * Models a quotation line that is either free (no linked product) or linked to a registered
 * product, and that can be split into grid rows whose quantities must total the item's quantity.
 * The constructor validates the description, requires a positive quantity and checks that grid
 * sum. VincularProduto later turns a free item into a linked one, copying the non-blank product
 * data. Through ExpandirGrade it can also replace the grid and the quantity with the supplied
 * rows. The grid list is held privately and exposed read-only through Grades.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Item (linha) de uma cotação. Pode ser livre ou estar vinculado a um produto
    /// do cadastro (<see cref="ProdutoServicoEmpresaReferencia"/>).
    /// </summary>
    public class ItemCotacao
    {
        /// <summary>
        /// Initialized here so that items built with the parameterless constructor still have an
        /// empty, non-null grid, which keeps PossuiGrade and the sum checks working on them.
        /// </summary>
        private List<GradeItemCotacao> _grades = new List<GradeItemCotacao>();

        public ItemCotacao(string descricao, decimal quantidade,
            ObjectId produtoServicoEmpresaReferencia = default(ObjectId),
            string codigoInterno = null, string codigoBarras = null, string marca = null,
            string unidadeMedida = null, string observacao = null,
            IEnumerable<GradeItemCotacao> grades = null, ObjectId id = default(ObjectId))
        {
            AssertionConcern.AssertArgumentNotEmpty(descricao, "A descrição do item da cotação não foi informada.");
            AssertionConcern.AssertArgumentTrue(quantidade > 0, $"A quantidade do item '{descricao}' deve ser maior que zero.");

            // A default or empty id marks a new item, so a fresh ObjectId is generated; any other
            // id is kept as given.
            Id = HelperObjectId.IsDefaultOrEmpty(id) ? ObjectId.GenerateNewId() : id;
            Descricao = descricao;
            Quantidade = quantidade;
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            CodigoInterno = codigoInterno;
            CodigoBarras = codigoBarras;
            Marca = marca;
            UnidadeMedida = unidadeMedida;
            Observacao = observacao;
            _grades = HelperIEnumerable.ToListEmptyWhenNull(grades);

            // Runs after the grid list has been normalized; with quantity 10, rows of 4 and 6 pass
            // while rows of 4 and 5 fail, and an empty grid skips the check.
            AssertionConcern.AssertArgumentTrue(!_grades.Any() || _grades.Sum(x => x.Quantidade) == quantidade,
                $"A soma das quantidades da grade do item {descricao} deve ser igual à quantidade do item.");
        }

        public ItemCotacao()
        {
        }

        public virtual ObjectId Id { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }

        /// <summary>
        /// Id do ProdutoServicoEmpresa vinculado; default quando o item é livre.
        /// </summary>
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        public virtual string CodigoInterno { get; protected set; }

        public virtual string CodigoBarras { get; protected set; }

        public virtual string Marca { get; protected set; }

        public virtual string UnidadeMedida { get; protected set; }

        public virtual string Observacao { get; protected set; }

        /// <summary>Grades do item; vazias quando o item não possui grade.</summary>
        public virtual IReadOnlyCollection<GradeItemCotacao> Grades
        {
            get => HelperIEnumerable.ToListEmptyWhenNull(_grades);
            protected set
            {
                // A null value is ignored, so the current grid is kept.
                if (HelperObject.IsNotNull(value))
                    _grades = HelperIEnumerable.ToListEmptyWhenNull(value);
            }
        }

        public virtual bool PossuiGrade => _grades.Any();

        public virtual bool IsItemLivre => HelperObjectId.IsDefaultOrEmpty(ProdutoServicoEmpresaReferencia);

        /// <summary>
        /// Vincula o item a um produto do cadastro, substituindo os dados informados
        /// que não estiverem em branco e aplicando a grade, quando houver.
        /// </summary>
        public virtual void VincularProduto(ObjectId produtoServicoEmpresaReferencia, string codigoInterno,
            string codigoBarras, string unidadeMedida, string marca,
            IEnumerable<GradeItemCotacao> grades = null)
        {
            // Only a free item can be linked, so a second link attempt fails; the product id must
            // also be non-default.
            AssertionConcern.AssertArgumentTrue(IsItemLivre, $"O item {Descricao} já está vinculado a um produto do cadastro.");
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoServicoEmpresaReferencia),
                "O produto a vincular não foi informado.");

            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            // Unlike the barcode, unit and brand below, the internal code is overwritten even when
            // null or blank.
            CodigoInterno = codigoInterno;

            if (!string.IsNullOrWhiteSpace(codigoBarras))
                CodigoBarras = codigoBarras;

            if (!string.IsNullOrWhiteSpace(unidadeMedida))
                UnidadeMedida = unidadeMedida;

            if (!string.IsNullOrWhiteSpace(marca))
                Marca = marca;

            // When no grid rows are passed, the existing grid and quantity stay unchanged.
            ExpandirGrade(grades);
        }

        /// <summary>
        /// Aplica a grade informada, substituindo a quantidade do item
        /// pela soma das quantidades da grade.
        /// </summary>
        private void ExpandirGrade(IEnumerable<GradeItemCotacao> grades)
        {
            var gradesSelecionadas = HelperIEnumerable.ToListEmptyWhenNull(grades);
            if (!gradesSelecionadas.Any())
                return;

            var quantidadeTotal = gradesSelecionadas.Sum(x => x.Quantidade);
            // Rows of 2 and 3 give the item a quantity of 5; rows summing to zero are rejected
            // before the grid or quantity is replaced.
            AssertionConcern.AssertArgumentTrue(quantidadeTotal > 0,
                $"A grade do item {Descricao} precisa de ao menos uma quantidade.");

            _grades = gradesSelecionadas;
            Quantidade = quantidadeTotal;
        }
    }
}
