/*
 * Builds a single Vol from one volume's count, text fields and weights, once in the constructor,
 * and returns it through Obter; VolFacade collects these into its list.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VolItemFacade : IVolItemFacade
    {
        private readonly Vol _vol;

        public VolItemFacade(int quantidade, string especie, string marca, string numeracao, decimal pesoLiquido, decimal pesoBruto)
        {
            _vol = new Vol
            {
                qVol = quantidade,
                esp = especie
                        .LimparEspacos()
                        .CopiarTexto(0, 60)
                        .RemoverCaracteresEspeciaisParaNfe()
                        .RemoverAcentos()
                        .IsEmptyUseNull(),
                marca = marca
                        .LimparEspacos()
                        .CopiarTexto(0, 60)
                        .RemoverCaracteresEspeciaisParaNfe()
                        .RemoverAcentos()
                        .IsEmptyUseNull(),
                nVol = numeracao
                        .LimparEspacos()
                        .CopiarTexto(0, 60)
                        .RemoverCaracteresEspeciaisParaNfe()
                        .RemoverAcentos()
                        .IsEmptyUseNull(),
                pesoL = pesoLiquido,
                pesoB = pesoBruto
            };
        }

        public TVol Obter<TVol>() where TVol : class
        {
            return _vol as TVol;
        }
    }
}
