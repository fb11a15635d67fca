/*
 * Formats a field name as the identification padded to at least three digits, a hyphen, then the
 * sequence padded to three digits. For example, (9, 1) gives "009-001" and (1234, 2) gives
 * "1234-002".
 */
using System;
using System.Dynamic;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public static class PortalDrogariaUtil
    {
        public static string NomeCampo(int identificacao, int sequencia)
        {
            int qtdDigitos = Math.Max(identificacao.ToString(CultureInfo.InvariantCulture).Length, 3);
            return identificacao.ToStringLeftZero(qtdDigitos) + "-" + sequencia.ToStringLeftZero(3);
        }
    }
}
