/*
 * Builds the receipt line that names the sellers, with index 12. ComVendedores returns a new
 * instance whose constructor removes duplicates and adds one line.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class VendedorMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private IEnumerable<string> _vendedores;

        protected VendedorMensagemPromocional()
        {
            // Construtor protegido
        }

        protected VendedorMensagemPromocional(IEnumerable<string> vendedores)
            => AdicionarLinha(MontarMensagem(_vendedores = vendedores.Distinct()));

        public static VendedorMensagemPromocional Criar() => new VendedorMensagemPromocional();

        public VendedorMensagemPromocional ComVendedores(IEnumerable<string> vendedores)
        {
            _vendedores = vendedores;
            return new VendedorMensagemPromocional(_vendedores);
        }

        public int Indice => 12;

        private string MontarMensagem(IEnumerable<string> vendedores)
        {
            // Count is taken after Distinct, so repeated copies of one name give the singular
            // form; with "A" and "B" the line is "Vendedor(es): A; B; ", and an empty list gives
            // "Vendedor(es): ".
            return (vendedores.Count() == 1)
                ? $"Vendedor: {vendedores.FirstOrDefault()}"
                : $"Vendedor(es): {vendedores.Aggregate(string.Empty, (current, vendedor) => $"{current}{vendedor}; ")}" ;
        }
    }
}
