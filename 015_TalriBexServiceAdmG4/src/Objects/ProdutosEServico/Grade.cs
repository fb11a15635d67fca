/*
 * Builds a grid from two semicolon-separated label strings. The constructor splits the row string
 * and the column string, then stores one GradeItem for each row-column pair in row-major order.
 * Both strings must be non-null because Split is called on them. Ativo is a computed property and
 * is always true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Infra.Core.Attributes.PropertyHolding;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
	public class Grade
	{
		public Grade(int codigo, string descricao, string gradeY, string gradeX)
		{
			Codigo = codigo;
			Descricao = descricao;
			Itens = new List<GradeItem>();
			SetarGradeItens(gradeY, gradeX);
		}

		private void SetarGradeItens(string gradeY, string gradeX)
		{
			// idLinha is bumped inside the Select, so each non-empty row gets a 1-based key;
			// ToList makes the lambda run exactly once per row.
			var idLinha = 0;
			var linhas = gradeY.Split(';')
				.Where(l => l.IsNotNullOrEmpty())
				.Select(linha => new KeyValuePair<int, string>(idLinha += 1, linha))
				.ToList();
			var colunas = gradeX.Split(';')
				.Where(coluna => coluna.IsNotNullOrEmpty())
				.ToList();
			var linhasCount = linhas.Count;
			var colunasCount = colunas.Count;

			// Each row is repeated once per column and sorted by key, while the whole column block
			// repeats once per row. Zipping the two gives row-major pairs: rows "P;M" with columns
			// "Azul;Verde" yield (P,Azul), (P,Verde), (M,Azul), (M,Verde). If either list is
			// empty, no items are produced.
			var linhasOrdenadas = Enumerable.Repeat(linhas, colunasCount)
				.SelectMany(linha => linha)
				.OrderBy(linha => linha.Key)
				.Select(linha => linha.Value);
			var colunasRepetidas = Enumerable.Repeat(colunas, linhasCount)
				.SelectMany(coluna => coluna);
			foreach (var grade in colunasRepetidas.Zip(linhasOrdenadas, Tuple.Create))
			{
				// Item1 is the column and Item2 is the row, so the arguments are swapped back into
				// row, column order here.
				AdicionarItem(grade.Item2, grade.Item1);
			}

		}

		public void AdicionarItem(string linha, string coluna)
		{
			var gradeItem = new GradeItem(linha, coluna);
			Itens.Add(gradeItem);
		}

		[CSVProperty(0)]
		public int Codigo { get; private set; }

		[CSVProperty(1)]
		public bool Ativo => true;

		[CSVProperty(2)]
		public string Descricao { get; private set; }

		[CSVPropertyList(3)]
		[CSVPropertyListIgnoreLastEmpty(1)]
		public IList<GradeItem> Itens { get; }
	}

	public class GradeItem
	{
		public GradeItem(string linha, string coluna)
		{
			Linha = linha;
			Coluna = coluna;
		}

		[CSVProperty(0)]
		public string Linha { get; private set; }

		[CSVProperty(1)]
		public string Coluna { get; private set; }
	}
}
