/*
 * Stock split across a grid of line and column cells, each cell being one grade with its own
 * Estoque. The total quantity and the three text or list views are all computed from Grades on
 * every read, so they follow any later assignment of that collection. LinhasColunas is stored
 * beside it but none of these computed members reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueGradeDto : EstoqueDto
    {
        [NClone.MetadataProviders.CustomReplicationBehavior(NClone.MetadataProviders.ReplicationBehavior.IgnoreIfNull)]
        public virtual IEnumerable<GradeDto> Grades
        {
            get { return _grades; }
            set { _grades = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        /// <summary>
        /// List&lt;GradeDtoNull&gt; is accepted as IEnumerable&lt;GradeDto&gt; through covariance,
        /// so a new instance starts with no grades and a total of 0.
        /// </summary>
        private IEnumerable<GradeDto> _grades = new List<GradeDtoNull>();

        /// <summary>
        /// Sums the cell quantities; cells holding 2 and 3 give 5, and an empty grid gives 0.
        /// </summary>
        public override decimal Quantidade => Grades.Sum(x => x.Estoque.Quantidade);

        public override bool IsNormal => false;

        public IEnumerable<LinhaColunaDto> LinhasColunas
        {
            get { return _linhasColunas; }
            set { _linhasColunas = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private IEnumerable<LinhaColunaDto> _linhasColunas = new List<LinhaColunaDto>();

        public override string ToText => "Grade";

        /// <summary>
        /// Cells with zero or negative quantity are left out, and the remaining cells are joined
        /// with "; ".
        /// </summary>
        public override string InformacoesEstoqueRelatorio =>
            string.Join("; ", Grades.Where(x => x.Estoque.Quantidade > 0).Select(x => string.Format("Linha: {0} Coluna: {1} Qtd: {2}", x.Linha.Descricao, x.Coluna.Descricao, x.Estoque.Quantidade)));

        /// <summary>
        /// Unlike the two text views, this list keeps every cell, including cells at zero, with one
        /// dictionary per cell under the keys Linha, Coluna and Qtd.
        /// </summary>
        public override List<Dictionary<string, object>> InformacoesEstoqueRelatorioLista
        {
            get
            {
                var retorno = new List<Dictionary<string, object>>();

                foreach (var grade in Grades)
                {
                    retorno.Add(new Dictionary<string, object>
                    {
                        { "Linha", grade.Linha.Descricao},
                        { "Coluna", grade.Coluna.Descricao},
                        { "Qtd", grade.Estoque.Quantidade}
                    });
                }

                return retorno;
            }
        }
        /// <summary>
        /// The printed form puts the column before the line and formats the quantity with
        /// FormatarCampoValor(2), again skipping cells with zero or less.
        /// </summary>
        public override string InformacoesEstoqueImpresso =>
            string.Join("; ", Grades.Where(x => x.Estoque.Quantidade > 0).Select(x => $"{x.Coluna.Descricao}-{x.Linha.Descricao}: {x.Estoque.Quantidade.FormatarCampoValor(2)}"));
    }
}
