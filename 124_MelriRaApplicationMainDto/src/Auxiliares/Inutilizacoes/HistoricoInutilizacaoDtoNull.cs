/*
 * Null object whose getters return fixed empty values. Only the getters are overridden, so a
 * setter still stores into the base fields, but reads keep returning empty strings and
 * DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes
{
    public class HistoricoInutilizacaoDtoNull : HistoricoInutilizacaoDto
    {
        public override string Situacao => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override string NomeUsuario => string.Empty;
        public override string Observacao => string.Empty;
    }
}
