/*
 * Reads the VidaLink sale reply. After base parsing, a successful reply yields the NSU from the
 * first line and the receipt lines from the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class RetornoVendaVidaLink : RetornoArquivoPbm, IRetornoVenda
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            base.ComLinhas(retorno);
            var arrayRetorno = Retorno.ToArray();
            // First runs before the status check, so an empty reply throws even when it is an
            // error.
            var linhaPrimaria = arrayRetorno.First();
            // On error, Nsu stays null and ReciboImpressao stays empty.
            if (Status == Status.Erro) return;
            Nsu = linhaPrimaria.Substring(55, 12);
            // The receipt arrives as one line, with '@' separating the printable lines. A reply
            // without a second line throws IndexOutOfRangeException.
            ReciboImpressao = arrayRetorno[1].Split('@');
        }

        public string Nsu { get; protected set; }
        public string CnpjConvenio => string.Empty;
        public IEnumerable<string> ReciboImpressao { get; protected set; } = Enumerable.Empty<string>();

        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; } = Enumerable.Empty<ProdutoAutorizado>();
    }
}
