/*
 * Price-table choice built by chaining: Criar gives an empty instance, and each Com... call sets
 * one property on the current object and then returns a new copy from Build. A special table named
 * by DescricaoNenhuma stands for having no price table. ComNenhuma sets it, IsNenhuma detects it,
 * and DescricaoToView shows it as an empty string.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class TabelaPrecoLocal
    {
        /// <summary>
        /// Placeholder description compared by exact, case-sensitive equality. A real table with
        /// this same description would also count as none.
        /// </summary>
        private const string DescricaoNenhuma = "Nenhuma";
        private TabelaPrecoLocal()
        {
        }

        private TabelaPrecoLocal(ObjectId id, string descricao, decimal percentualComissao, TabelaPrecoDto tabelaPrecoDto)
        {
            Id = id;
            Descricao = descricao;
            PercentualComissao = percentualComissao;
            TabelaPrecoDto = tabelaPrecoDto;
        }

        public ObjectId Id { get; protected set; }

        public string Descricao { get; protected set; }

        public decimal PercentualComissao { get; protected set; }

        public TabelaPrecoDto TabelaPrecoDto { get; protected set; }

        public override string ToString()
        {
            return Descricao;
        }

        public static TabelaPrecoLocal Criar()
        {
            return new TabelaPrecoLocal();
        }

        public TabelaPrecoLocal ComId(ObjectId id)
        {
            Id = id;
            return Build();
        }

        public TabelaPrecoLocal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public TabelaPrecoLocal ComPercentualComisao(decimal percentualComissao)
        {
            PercentualComissao = percentualComissao;
            return Build();
        }

        public TabelaPrecoLocal ComTabelaPrecoDto(TabelaPrecoDto tabelaPrecoDto)
        {
            TabelaPrecoDto = tabelaPrecoDto;
            return Build();
        }

        //Este método cria a tabela de preço "Nenhuma"
        public TabelaPrecoLocal ComNenhuma()
        {
            Descricao = DescricaoNenhuma;
            return Build();
        }

        /// <summary>
        /// Copies all four fields, so values from earlier chained calls carry into each new
        /// instance.
        /// </summary>
        private TabelaPrecoLocal Build()
        {
            return new TabelaPrecoLocal(Id, Descricao, PercentualComissao, TabelaPrecoDto);
        }

        public string DescricaoToView
        {
            get
            {
                // Hides the placeholder name in views while ToString still returns it.
                if (Descricao == DescricaoNenhuma)
                    return string.Empty;
                else
                    return Descricao;
            }
        }

        public bool IsNenhuma => Descricao == DescricaoNenhuma;
    }
}
