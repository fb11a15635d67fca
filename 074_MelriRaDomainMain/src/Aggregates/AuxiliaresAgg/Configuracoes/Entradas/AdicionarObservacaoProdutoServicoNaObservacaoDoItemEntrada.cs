/*
 * Boolean setting built on Boleano with a fixed label; the valued constructor passes the caller's
 * flag, and the parameterless one passes false.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada : Boleano
    {
        public AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada(Boolean valor)
            : base(valor, "Adicionar observação do cadastro do produto/serviço no item da NF-e de entrada")
        {

        }
        public AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada()
            : base(default(bool), "Adicionar observação do cadastro do produto/serviço no item da NF-e de entrada")
        {
            // Only the parameterless constructor assigns the inherited Entrada to this instance.
            Entrada = this;
        }
    }
}
