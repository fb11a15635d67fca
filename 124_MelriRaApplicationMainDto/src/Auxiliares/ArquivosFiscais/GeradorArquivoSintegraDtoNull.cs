/*
 * Null object for the Sintegra settings. It overrides only the getters, so dates read as MinValue
 * instead of the base's construction time, flags read as false and the UF reads as a fresh
 * UFDtoNull. The base setters are still inherited and can be called, but an overridden getter
 * ignores whatever they stored.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoSintegraDtoNull : GeradorArquivoSintegraDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInicial => DateTime.MinValue;
        public override DateTime DataFinal => DateTime.MinValue;
        public override Finalidade FinalidadeArquivo => Finalidade.Normal;
        public override bool EscriturarRegistro60D => false;
        public override bool EscriturarRegistro60R => false;
        public override bool EscriturarRegistro60I => false;
        public override bool EscriturarNotaFiscalConsumidor => false;
        public override bool EscriturarExportacaoRegistro85E86 => false;
        public override bool EscriturarRegistro51 => false;
        public override bool EscriturarRegistro53 => false;
        public override bool EscriturarRegistro88Ean => false;
        public override bool GerarInventario => false;
        public override DateTime DataInventario => DateTime.MinValue;
        public override ValorEscriturarInventario ValorEscriturarInventario => ValorEscriturarInventario.Liquido;
        public override bool AdicionarProdutosComEstoqueZeradoOuNegativo => false;
        /// <summary>
        /// Returns a new UFDtoNull on every read, so two reads are never the same reference.
        /// </summary>
        public override UFDto UFArquivo => new UFDtoNull();
        public override bool ZerarValoresIcmsEntradas => false;
        public override bool EscriturarReducaoComoIsentoNaoTributado => false;
        /// <summary>
        /// TipoGeracaoArquivo, EscriturarFcpNoRegistro54 and EscriturarPisCofinsNoRegistro54 are
        /// not overridden. They keep the base auto-properties, so on this type they still store and
        /// return whatever is assigned.
        /// </summary>
        public override bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 => false;
    }
}
