/*
 * Describes one ordered item in a restaurant order: who ordered it, which table or account it
 * belongs to, its quantity and price, its status, and its notes, extras and removed components.
 * Besides the stored fields, it exposes read-only values computed from them for display.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemPedidoRestauranteDto : EntityBaseDto
    {
        public string EmpresaReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Both production environments default to the null-object printer type instead of null.
        /// </summary>
        public ImpressoraDto AmbienteProducaoCardapio { get; set; } = new ImpressoraDtoNull();
        public ImpressoraDto AmbienteProducaoProduto { get; set; }  = new ImpressoraDtoNull();
        public string GarcomNome { get; set; } = string.Empty;
        public string GarcomReferencia { get; set; } = string.Empty;
        public string ItemMesaContaReferencia { get; set; } = string.Empty;
        public long NumeroMesaConta { get; set; }
        public int NumeroMesa { get; set; }
        public string PessoaNome { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string Codigo { get; set; } = string.Empty;
        public string Unidade { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        /// <summary>
        /// This text is stored on its own, and nothing here keeps it in step with DataHora.
        /// </summary>
        public string DataHoraToText { get; set; } = string.Empty;
        public string Situacao { get; set; } = string.Empty;
        public bool Cancelado { get; set; }
        public IEnumerable<string> Observacoes { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<string> Adicionais { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<string> ComponentesRemovidos { get; set; } = Enumerable.Empty<string>();
        public string NumeroPedido { get; set; } = string.Empty;
        public bool Delivery { get; set; }

        /// <summary>
        /// Keeps up to four decimals and drops trailing zeros, so a Quantidade of 2.5000 with
        /// Unidade "UN" shows as "2.5 UN", and 3 shows as "3 UN".
        /// </summary>
        public string QuantidadeToText => $"{Quantidade:0.####} {Unidade}";
        public bool SelecionadoParaEntrega { get; set; }
        /// <summary>
        /// Each count enumerates its sequence again on every read, and the empty defaults give 0.
        /// </summary>
        public int CountAdicionais => Adicionais.Count();
        public int CountObservacoes => Observacoes.Count();
        public int CountComponentesRemovidos => ComponentesRemovidos.Count();
        public int Senha { get; set; }
        public string TituloAutoAtendimento { get; set; } = string.Empty;
    }
}
