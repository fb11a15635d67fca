/*
 * Data came from typing (0), text-file import (1) or text-file validation (2).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeEntradaDeDados
    {
        DigitacaoDeDados = 0,
        ImportacaoDeArquivoTexto = 1,
        ValidacaoDeArquivoTexto = 2
    }
}
