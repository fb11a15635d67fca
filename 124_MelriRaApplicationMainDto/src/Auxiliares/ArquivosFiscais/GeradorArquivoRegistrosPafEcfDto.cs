/*
 * Holds the PAF-ECF registers file request: a date range, a manufacturing number, product
 * references and two mode flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoRegistrosPafEcfDto
    {
        /// <summary>
        /// Neither date has an initializer, so both start as default(DateTime), which equals
        /// DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataInicial { get; set; }
        public virtual DateTime DataFinal { get; set; }
        public virtual string NumeroFabricacao { get; set; } = string.Empty;
        public virtual IEnumerable<string> ProdutoServicoReferencias { get; set; } = Enumerable.Empty<string>();
        public virtual bool Completo { get; set; }
        public virtual bool IsPafNfce { get; set; }
    }
}
