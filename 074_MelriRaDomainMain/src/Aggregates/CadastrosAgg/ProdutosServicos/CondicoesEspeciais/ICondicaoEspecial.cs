/*
 * Defines a read-only contract for a special condition: a quantity, a price, start and end
 * validity dates, and an IsVigente flag that implementers compute.
 */
using System;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
	public interface ICondicaoEspecial
    {
        decimal Quantidade { get; }
        decimal Preco { get; }
        DateTime DataVigenciaInicial { get; }
        DateTime DataVigenciaFinal { get; }
        bool IsVigente { get; }
	}
}
