/*
 * Builds the product group Prod for an item from raw values and sub-facades. Text fields are run
 * through the helper string extensions, and the DI, comb, rastro, med, export and gCred groups are
 * pulled from their facades. The finished Prod is returned through Obter<T>, which gives null for
 * any type it cannot be cast to.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using med = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01.med;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ProdBaseFacade : IProdFacade
    {
        /// <summary>
        /// Built once in the constructor. Its med list always holds exactly one element, which is
        /// null when no med facade was given. DI, comb, rastro and gCred stay null when their
        /// facades are null.
        /// </summary>
        private readonly Prod _prod;

        /// <summary>
        /// Every value is taken positionally. ProdFacadeFactory.Criar supplies them in exactly this
        /// order, with detExport after gCredFacade and excecaoFiscal last, so any reordering here
        /// must be repeated there.
        /// </summary>
        public ProdBaseFacade(string codigo, string codigoBarra, string descricao, string NCM,
            int CFOP, string unidadeMedida, decimal quantidade, decimal preco, decimal total, string codigoBarraDaUnidadeTributavel,
            string unidadeMedidaDaUnidadeTributavel, decimal quantidadeDaUnidadeTributavel, decimal precoDaUnidadeTributavel,
            decimal frete, decimal seguro, decimal desconto, decimal outrasDespesas, int compoeTotalDaNota, string numeroFCI,
            string itemPedidoDeCompra, string numeroPedidoDeCompra, IDiFacade diFacade, ICombFacade combBaseFacade, IRastroFacade rastroFacade, IMedFacade medBaseFacade,
            string CEST, string indicadorEscalaRelevante, string cnpjFabricante, string codigoBeneficioFiscal, IgCredFacade gCredFacade, IEnumerable<IDetExportFacede> detExport, int excecaoFiscal)
        {
            // Each text field goes through LimparEspacos first, so CopiarTexto and the later steps
            // work on its output. Only the description and the two unit fields also pass through
            // RemoverCaracteresEspeciaisParaNfe and RemoverAcentos, and cBenef gets LimparEspacos
            // alone. For NCM, a result of 8 characters or fewer from ApenasNumeros is used as it
            // is, and a longer one goes through PreencherComCaractereEsquerda(8, '0');
            // ApenasNumeros is called again for each use. detExport calls Obter on every export
            // facade, so a null entry in that sequence throws here.
            _prod = new Prod
                        {
                            cProd = codigo.LimparEspacos().CopiarTexto(0, 60),
                            cEAN = codigoBarra.LimparEspacos().CopiarTexto(0, 14).ToStringEmptyWhenNull(),
                            xProd = descricao.LimparEspacos().CopiarTexto(0, 120).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                            NCM = NCM.ApenasNumeros().Length <= 8 ? NCM.ApenasNumeros() : NCM.ApenasNumeros() != "0" ? NCM.ApenasNumeros().PreencherComCaractereEsquerda(8, '0') : "00",
                            CFOP = CFOP,
                            uCom = unidadeMedida.LimparEspacos().CopiarTexto(0, 6).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                            qCom = quantidade,
                            vUnCom = preco,
                            vProd = total,
                            cEANTrib = codigoBarraDaUnidadeTributavel.LimparEspacos().CopiarTexto(0, 14).ToStringEmptyWhenNull(),
                            uTrib = unidadeMedidaDaUnidadeTributavel.LimparEspacos().CopiarTexto(0, 6).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                            qTrib = quantidadeDaUnidadeTributavel,
                            vUnTrib = precoDaUnidadeTributavel,
                            vFrete = frete,
                            vSeg = seguro,
                            vDesc = desconto,
                            vOutro = outrasDespesas,
                            indTot = compoeTotalDaNota,
                            nFCI = numeroFCI,
                            nItemPed = itemPedidoDeCompra,
                            xPed = numeroPedidoDeCompra,
                            DI = diFacade?.Obter<List<DI>>(),
                            comb = combBaseFacade?.Obter<comb>(),
                            detExport = detExport?.Select(x => x.Obter<detExport>()).ToListEmptyWhenNull(),
                            rastro = rastroFacade?.Obter<List<rastro>>(),
                            med = new List<med>
                                      {
                                          medBaseFacade?.Obter<med>()
                                      },
                            CEST = CEST.LimparEspacos().CopiarTexto(0, 7),
                            indEscala = indicadorEscalaRelevante,
                            CNPJFab = cnpjFabricante,
                            cBenef = codigoBeneficioFiscal.LimparEspacos(),
                            gCred = gCredFacade?.Obter<gCred>(),
                            EXTIPI = excecaoFiscal,
                        };
        }

        public TProd Obter<TProd>() where TProd : class
        {
            // The `as` cast gives null rather than an exception for a type that is not compatible.
            return _prod as TProd;
        }
    }
}
