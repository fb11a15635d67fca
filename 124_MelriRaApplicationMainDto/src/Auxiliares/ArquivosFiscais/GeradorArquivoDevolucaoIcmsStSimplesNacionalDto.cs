/*
 * Holds the inputs for generating the ICMS-ST Simples Nacional return file: a date and a set of
 * NCM codes, with a Null subclass that returns both defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoDevolucaoIcmsStSimplesNacionalDtoNull))]
    public class GeradorArquivoDevolucaoIcmsStSimplesNacionalDto
    {
        public virtual DateTime Data { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts as an empty sequence, so enumeration works before any assignment; an empty set
        /// and an unset one look alike.
        /// </summary>
        public virtual IEnumerable<string> Ncms { get; set; } = Enumerable.Empty<string>();
    }

    public class GeradorArquivoDevolucaoIcmsStSimplesNacionalDtoNull : GeradorArquivoDevolucaoIcmsStSimplesNacionalDto
    {
        public override DateTime Data { get => DateTime.MinValue; }
        public override IEnumerable<string> Ncms { get => Enumerable.Empty<string>(); }
    }
}
