/*
 * Builds a barcode by passing the fixed parts "789" and "001" and a random six-digit, zero-padded
 * number to CodigoBarras.Gerar.
 */
using MelriRa.Infrastructure.Crosscutting.Function;
using Otus.Infraestrutura.Models;
using System;

namespace Otus.Infraestrutura.Services
{
    public static class CodigoBarrasService
    {
        public static string GerarCodigoBarras()
        {
            Random random = new Random();

            string codigoDeBarras = string.Empty;
            // Random.Next excludes its upper bound, so the number runs from 000001 to 999998.
            codigoDeBarras += random.Next(1, 999999).ToString("000000");

            return CodigoBarras.Gerar("789", "001", codigoDeBarras);
        }
    }
}
