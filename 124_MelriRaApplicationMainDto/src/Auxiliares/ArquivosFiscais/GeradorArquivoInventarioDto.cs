/*
 * Carries the options for generating an inventory file: the reference date, which value and
 * taxation to record, the layout model, item filters and bookkeeping numbers for the ledger and
 * page. [KnownType] registers GeradorArquivoInventarioDtoNull for data contract serialization.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoInventarioDtoNull))]
    public class GeradorArquivoInventarioDto
    {
        public virtual string Id { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to DateTime.MinValue, not to the current date, so an unset date is easy to
        /// detect.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.MinValue;
        public virtual ValorEscriturarInventario ValorEscriturar { get; set; }
        public virtual TiposTributacaoInventario TiposTributacao { get; set; } = TiposTributacaoInventario.ICMS;
        public virtual Modelo Modelo { get; set; }
        /// <summary>
        /// Defaults to true, so only active products are listed unless a caller opts out.
        /// </summary>
        public virtual bool MostrarSomenteProdutosAtivos { get; set; } = true;
        public virtual bool GerarEstoqueZeradoOuNegativo { get; set; }
        public virtual int CodigoEmpresaSistemaContabilidade { get; set; }
        public virtual int NumeroLivro { get; set; }
        public virtual int NumeroFolha { get; set; }
        public virtual bool ImprimirTipoItem { get; set; }
    }
}
