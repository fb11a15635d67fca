/*
 * Gathers a number and three amounts through chained setters. Each setter stores its argument and
 * returns the same factory. Criar then passes the stored values to a new FatFacade, returned as
 * IFatFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class FatFacadeFactory
    {
        private decimal _valorLiquido;
        private decimal _desconto;
        private decimal _valorBruto;
        private string _numero;

        public FatFacadeFactory SetarValorLiquido(decimal valorLiquido)
        {
            _valorLiquido = valorLiquido;
            return this;
        }

        public FatFacadeFactory SetarDesconto(decimal desconto)
        {
            _desconto = desconto;
            return this;
        }

        public FatFacadeFactory SetarValorBruto(decimal valorBruto)
        {
            _valorBruto = valorBruto;
            return this;
        }

        public FatFacadeFactory SetarNumero(string numero)
        {
            // The number is kept only after going through LimparEspacos, so Criar passes the
            // processed text, not the raw argument.
            _numero = numero.LimparEspacos();
            return this;
        }

        public IFatFacade Criar()
        {
            // Amounts that were never set arrive as 0. Nothing here derives one amount from the
            // others: with bruto 100 and desconto 10, liquido stays 0 unless SetarValorLiquido is
            // called.
            return new FatFacade(_numero, _valorBruto, _desconto, _valorLiquido);
        }
    }
}
