/*
 * Holds the options for a price-lookup terminal file, namely the terminal brand and price table.
 * The Null subclass returns MercadoEnvios and an empty price table.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoTerminalConsultaDtoNull))]
    public class GeradorArquivoTerminalConsultaDto
    {
        public virtual TerminalConsulta Marca { get; set; } = TerminalConsulta.MercadoEnvios;
        public virtual TabelaPrecoDto TabelaPreco { get; set; } = new TabelaPrecoDtoNull();
    }

    public class GeradorArquivoTerminalConsultaDtoNull : GeradorArquivoTerminalConsultaDto
    {
        public override TerminalConsulta Marca { get => TerminalConsulta.MercadoEnvios; }
        /// <summary>
        /// Returns a fresh TabelaPrecoDtoNull on every read, and an assigned table is never
        /// returned.
        /// </summary>
        public override TabelaPrecoDto TabelaPreco { get => new TabelaPrecoDtoNull(); }
    }
}
