/*
 * Builds one Dup from a number, due date and amount in the constructor. Obter returns that same
 * instance, cast with `as` to the requested type.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DupItemFacade : IDupItemFacade
    {
        private readonly Dup _dup;

        public DupItemFacade(string numero, DateTime dataVencimento, decimal valor)
        {
            // The number goes through PreencherComCaractere with Direcao.Esquerda, width 3 and '0'
            // as the fill character. The date and amount are stored as given.
            _dup = new Dup
            {
                nDup = HelperString.PreencherComCaractere(numero, Direcao.Esquerda, 3, '0'),
                dVenc = dataVencimento,
                vDup = valor,
            };
        }

        public TDup Obter<TDup>() where TDup : class
        {
            return _dup as TDup;
        }
    }
}
