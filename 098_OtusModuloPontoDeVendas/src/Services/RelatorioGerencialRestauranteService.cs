/*
 * Formats open-table or open-account data and transfer data into fixed-width text lines for a
 * managerial report. Columns are aligned with padding to a 40-character separator. The table or
 * account wording comes from `DadosSistema`, so headings follow the configured restaurant type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public static class RelatorioGerencialRestauranteService
    {
        /// <summary>
        /// An empty input returns a single `NAO EXISTE ... ABERTA` line. Otherwise it returns a
        /// title, a column header and a dashed separator, then one line per entry.
        /// </summary>
        public static IEnumerable<string> RetornarInformacoesRelatorioGerencialMesasContasAbertas(IEnumerable<MesaContaAbertaDto> mesasContasAbertas)
        {
            if (!mesasContasAbertas.Any())
            {
                return new List<string>{string.Format("NAO EXISTE {0} ABERTA", DadosSistema.TipoRestaurante.ToUpper())};
            }
            IList<string> retorno = new List<string>();
            retorno.Add(string.Format("{0} abertas", DadosSistema.TipoMesaContaPlural).ToUpper());
            retorno.Add(string.Format("{0} DATA/HORA        VALOR R$", DadosSistema.TipoRestaurante.ToUpper().PadRight(14, ' ')));
            retorno.Add("".PadRight(40, '-'));
            foreach (MesaContaAbertaDto mesaContaAbertaDto in mesasContasAbertas)
            {
                // Each row is the number left-aligned in 13 characters, then the 17-character
                // opening timestamp, then the total formatted `n2` and right-aligned in 12. The
                // group and decimal separators follow the current culture.
                retorno.Add(string.Format("{0}{1:dd/MM/yy-HH:mm:ss}{2}", mesaContaAbertaDto.NumeroMesaConta.ToString().PadRight(13, ' '),
                                          mesaContaAbertaDto.DataHoraAbertura, mesaContaAbertaDto.Total.ToString("n2").PadLeft(12, ' ')));
            }
            return retorno;
        }

        /// <summary>
        /// An empty input returns only `NAO EXISTEM TRANSFERENCIAS`. Otherwise each item takes two
        /// fixed lines, plus an optional `CANCELADO` line, an origin/destination line and a
        /// separator.
        /// </summary>
        public static IEnumerable<string> RetornarInformacoesRelatorioGerencialTransferencias(IEnumerable<ItemMesaContaDto> itens)
        {
            if (!itens.Any())
            {
                return new List<string>{"NAO EXISTEM TRANSFERENCIAS"};
            }
            IList<string> retorno = new List<string>();
            retorno.Add("CODIGO       DESCRICAO ");
            retorno.Add("QTD                    VALOR UNITARIO R$");
            retorno.Add("".PadRight(40, '-'));
            string tipo = DadosSistema.TipoRestaurante.ToUpper();
            foreach (ItemMesaContaDto itemMesaContaDto in itens)
            {
                // 13 characters of code, a space and 26 of description make a 40-character line,
                // upper-cased as a whole.
                retorno.Add(string.Format("{0} {1}", itemMesaContaDto.Codigo.PadRight(13, ' '), itemMesaContaDto.Descricao.PadRight(26, ' ')).ToUpper());
                // The quantity is shown with three decimals, left-aligned in 10, and the unit
                // value is right-aligned in 29. Together with the space this also totals 40
                // characters.
                retorno.Add(string.Format("{0} {1}", itemMesaContaDto.Quantidade.ToString("n3").PadRight(10, ' '),
                                          itemMesaContaDto.ValorUnitario.ToString("n2").PadLeft(29, ' ')));
                if(itemMesaContaDto.Cancelado)
                    retorno.Add("CANCELADO");
                // The origin is the table or account the item came from, and the destination is
                // its current `NumeroMesaConta`.
                retorno.Add(string.Format("{0} ORIGEM: {1} DESTINO: {2}", tipo,itemMesaContaDto.NumeroMesaContaOrigem, itemMesaContaDto.NumeroMesaConta));
                retorno.Add("".PadRight(40, '-'));
            }
            return retorno;
        }
    }
}
