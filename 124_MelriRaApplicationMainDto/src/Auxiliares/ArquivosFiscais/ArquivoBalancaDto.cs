/*
 * Holds two sequences of text lines, one for a file and one for a department file, each starting
 * as an empty list. Both setters throw ArgumentNullException on null, so readers never get null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    /// <summary>
    /// Registers the derived empty variant so a DataContract serializer can accept it where this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(ArquivoBalancaDtoNull))]
    public class ArquivoBalancaDto
    {
        private IEnumerable<string> linhasParaGeracaoDoArquivo = new List<string>();
        public virtual IEnumerable<string> LinhasParaGeracaoDoArquivo
        {
            get => linhasParaGeracaoDoArquivo;
            set => linhasParaGeracaoDoArquivo = value ?? throw new ArgumentNullException(nameof(value));
        }

        private IEnumerable<string> linhasParaGeracaoDoArquivoDepartamento = new List<string>();
        public virtual IEnumerable<string> LinhasParaGeracaoDoArquivoDepartamento
        {
            get => linhasParaGeracaoDoArquivoDepartamento;
            set => linhasParaGeracaoDoArquivoDepartamento = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
