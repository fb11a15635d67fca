/*
 * Variant whose getters return a new empty list on every read. Values stored through the inherited
 * setters are never returned.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class ArquivoBalancaDtoNull : ArquivoBalancaDto
    {
        public override IEnumerable<string> LinhasParaGeracaoDoArquivo => new List<string>();
        public override IEnumerable<string> LinhasParaGeracaoDoArquivoDepartamento => new List<string>();
    }
}
