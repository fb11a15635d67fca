/*
 * Holds the options for building a Sintegra file: the period, the purpose, per-register on/off
 * flags, inventory options and the state (UF) the file is for. Every member is virtual so that
 * GeradorArquivoSintegraDtoNull can replace the getters with fixed values. Defaults are set on
 * construction, so a new instance has no null strings and no null UF.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    /// <summary>
    /// Lets data-contract serialization accept a GeradorArquivoSintegraDtoNull wherever this type
    /// is declared.
    /// </summary>
    [KnownType(typeof(GeradorArquivoSintegraDtoNull))]
    public class GeradorArquivoSintegraDto
    {
        public virtual string Id { get; set; } = string.Empty;
        /// <summary>
        /// Each initializer calls DateTime.Now separately when the object is built. DataInicial,
        /// DataFinal and DataInventario therefore get the construction time and can differ by a few
        /// ticks.
        /// </summary>
        public virtual DateTime DataInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataFinal { get; set; } = DateTime.Now;
        public virtual Finalidade FinalidadeArquivo { get; set; } = Finalidade.Normal;
        public virtual bool EscriturarRegistro60D { get; set; } = false;
        public virtual bool EscriturarRegistro60R { get; set; } = false;
        public virtual bool EscriturarRegistro60I { get; set; } = false;
        public virtual bool EscriturarNotaFiscalConsumidor { get; set; } = false;
        public virtual bool EscriturarExportacaoRegistro85E86 { get; set; } = false;
        public virtual bool EscriturarRegistro51 { get; set; } = false;
        public virtual bool EscriturarRegistro53 { get; set; } = false;
        public virtual bool EscriturarRegistro88Ean { get; set; } = false;
        public virtual bool GerarInventario { get; set; } = false;
        public virtual DateTime DataInventario { get; set; } = DateTime.Now;
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; set; } = ValorEscriturarInventario.Liquido;
        public virtual bool AdicionarProdutosComEstoqueZeradoOuNegativo { get; set; } = false;
        /// <summary>
        /// Starts as a UFDtoNull instead of null, so code can read UFArquivo's members without a
        /// null check.
        /// </summary>
        public virtual UFDto UFArquivo { get; set; } = new UFDtoNull();
        public virtual string TipoGeracaoArquivo { get; set; } = string.Empty;
        public virtual bool ZerarValoresIcmsEntradas { get; set; } = false;
        public virtual bool EscriturarReducaoComoIsentoNaoTributado { get; set; } = false;
        public virtual bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 { get; set; } = false;
        public virtual bool EscriturarFcpNoRegistro54 { get; set; } = false;
        public virtual bool EscriturarPisCofinsNoRegistro54 { get; set; } = false;
    }
}
