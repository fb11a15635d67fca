/*
 * Parses one fixed-width line of an RPS authorisation file into a sequential number, an RPS number
 * and a verification code, read from three adjacent slices (6 characters from offset 5, then 10
 * from 11, then 10 from 21); instances are built only through Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public class ArquivoAutorizacaoRps
    {
        private ArquivoAutorizacaoRps(string linha)
        {
            NumeroSequencial = HelperString.CopiarTexto(linha, 5, 6);
            // Only this slice is converted to a number; the other two are kept as text.
            NumeroRps = HelperString.ToLong(linha.CopiarTexto(11, 10));
            CodigoVerificacao = HelperString.CopiarTexto(linha, 21, 10);
        }

        public static ArquivoAutorizacaoRps Criar(String linha)
        {
            return new ArquivoAutorizacaoRps(linha);
        }

        public string NumeroSequencial { get; }

        public long NumeroRps { get; }

        public string CodigoVerificacao { get; }
    }
}
