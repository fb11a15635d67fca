/*
 * Builds the COFINS group for an invoice item from four optional sub-groups: COFINSAliq,
 * COFINSQtde, COFINSNT and COFINSOutr. Each sub-group has a leaf facade that builds it in the
 * constructor and a fluent factory that collects the values through chained Setar calls before
 * Criar passes them on positionally. COFINSFacadeFactory then collects the built leaf facades, and
 * COFINSBaseFacade takes each group out through Obter and puts it in the matching slot of one
 * COFINS object. A leaf facade never set on the composite factory leaves its slot null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Wraps a COFINSAliq group holding CST, base, rate and amount; the amount is stored as given,
    /// not worked out from base and rate.
    /// </summary>
    public class COFINSAliqBaseFacade : ICOFINSAliqFacade
    {
        private readonly COFINSAliq _cOFINSAliq;

        public COFINSAliqBaseFacade(int codigoCST,
                               decimal valorBaseCalculo,
                               decimal percentual,
                               decimal valor)
        {
            _cOFINSAliq = new COFINSAliq
            {
                CST = codigoCST,
                vBC = valorBaseCalculo,
                pCOFINS = percentual,
                vCOFINS = valor
            };
        }

        /// <summary>
        /// Returns the group through an as-cast, giving null for a type it does not convert to.
        /// </summary>
        public TCOFINSAliq Obter<TCOFINSAliq>() where TCOFINSAliq : class
        {
            return _cOFINSAliq as TCOFINSAliq;
        }
    }

    /// <summary>
    /// Fluent builder for the rate-based COFINS group; values never set are passed on as zero.
    /// </summary>
    public class COFINSAliqFacadeFactory
    {
        private int _codigoCST;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;

        public COFINSAliqFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public COFINSAliqFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public COFINSAliqFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public COFINSAliqFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// vCOFINS is whatever SetarValor supplied, or 0 if it was not called, even when base and
        /// rate are non-zero.
        /// </summary>
        public ICOFINSAliqFacade Criar()
        {
            return new COFINSAliqBaseFacade(_codigoCST,
                                        _valorBaseCalculo,
                                         _percentual,
                                         _valor);
        }
    }

    /// <summary>
    /// Composite facade: holds a COFINS object whose four slots are filled from the leaf facades
    /// given to the constructor.
    /// </summary>
    public class COFINSBaseFacade : ICOFINSFacade
    {
        private readonly COFINS _cOFINS;

        /// <summary>
        /// Each leaf facade may be null, and the null-conditional call then puts null in that slot
        /// instead of throwing. A non-null facade whose group does not convert to the requested
        /// type also gives null, through the as-cast in its Obter. Nothing here limits how many
        /// slots are filled.
        /// </summary>
        public COFINSBaseFacade(ICOFINSAliqFacade iCOFINSAliqBaseFacade,
                               ICOFINSQtdeFacade iCOFINSQtdeBaseFacade,
                               ICOFINSNTFacade iCOFINSNTBaseFacade,
                               ICOFINSOutrFacade iCOFINSOutrBaseFacade)
        {
            _cOFINS = new COFINS
            {
                COFINSAliq = (COFINSAliq)iCOFINSAliqBaseFacade?.Obter<COFINSAliq>(),
                COFINSQtde = (COFINSQtde)iCOFINSQtdeBaseFacade?.Obter<COFINSQtde>(),
                COFINSNT = (COFINSNT)iCOFINSNTBaseFacade?.Obter<COFINSNT>(),
                COFINSOutr = (COFINSOutr)iCOFINSOutrBaseFacade?.Obter<COFINSOutr>()
            };
        }

        public TCOFINS Obter<TCOFINS>() where TCOFINS : class
        {
            return _cOFINS as TCOFINS;
        }
    }

    /// <summary>
    /// Stores facade references, not groups; the groups are pulled out only when Criar constructs
    /// COFINSBaseFacade.
    /// </summary>
    public class COFINSFacadeFactory
    {
        private ICOFINSAliqFacade _cofinsAliq;
        private ICOFINSQtdeFacade _cofinsQtde;
        private ICOFINSNTFacade _cofinsNT;
        private ICOFINSOutrFacade _cofinsOutr;

        public COFINSFacadeFactory SetarCofinsAliq(ICOFINSAliqFacade cofinsAliq)
        {
            _cofinsAliq = cofinsAliq;
            return this;
        }

        public COFINSFacadeFactory SetarCofinsQtde(ICOFINSQtdeFacade cofinsQtde)
        {
            _cofinsQtde = cofinsQtde;
            return this;
        }

        public COFINSFacadeFactory SetarCofinsNt(ICOFINSNTFacade cofinsNt)
        {
            _cofinsNT = cofinsNt;
            return this;
        }

        public COFINSFacadeFactory SetarCofinsOutr(ICOFINSOutrFacade cofinsOutr)
        {
            _cofinsOutr = cofinsOutr;
            return this;
        }

        /// <summary>
        /// Example: SetarCofinsNt(new COFINSNTFacadeFactory().SetarCodigoCST(7).Criar()).Criar()
        /// yields a COFINS whose COFINSNT has CST 7 and whose other three slots are null.
        /// </summary>
        public ICOFINSFacade Criar()
        {
            return new COFINSBaseFacade(_cofinsAliq, _cofinsQtde, _cofinsNT, _cofinsOutr);
        }
    }

    /// <summary>
    /// Wraps a COFINSNT group, which carries only a CST code.
    /// </summary>
    public class COFINSNTBaseFacade : ICOFINSNTFacade
    {
        private readonly COFINSNT _cOFINSNT;

        public COFINSNTBaseFacade(int codigoCST)
        {
            _cOFINSNT = new COFINSNT
            {
                CST = codigoCST
            };
        }

        public TCOFINSNT Obter<TCOFINSNT>() where TCOFINSNT : class
        {
            return _cOFINSNT as TCOFINSNT;
        }
    }

    /// <summary>
    /// Fluent builder for COFINSNTBaseFacade; without SetarCodigoCST the CST is 0.
    /// </summary>
    public class COFINSNTFacadeFactory
    {
        private int _codigoCST;

        public COFINSNTFacadeFactory SetarCodigoCST(int codigo)
        {
            _codigoCST = codigo;
            return this;
        }

        public ICOFINSNTFacade Criar()
        {
            return new COFINSNTBaseFacade(_codigoCST);
        }
    }

    /// <summary>
    /// Wraps a COFINSOutr group that has both base-and-rate fields and quantity-and-per-unit
    /// fields, plus the amount.
    /// </summary>
    public class COFINSOutrBaseFacade : ICOFINSOutrFacade
    {
        private readonly COFINSOutr _cOFINSOutr;

        /// <summary>
        /// Maps quantidadeVendida to qBCProd and valorUnidade to vAliqProd; all six values are
        /// stored unchanged, with no calculation between them.
        /// </summary>
        public COFINSOutrBaseFacade(int codigoCST,
                               decimal valorBaseCalculo,
                               decimal percentual,
                               decimal quantidadeVendida,
                               decimal valorUnidade,
                               decimal valor)
        {
            _cOFINSOutr = new COFINSOutr
            {
                CST = codigoCST,
                vBC = valorBaseCalculo,
                pCOFINS = percentual,
                qBCProd = quantidadeVendida,
                vAliqProd = valorUnidade,
                vCOFINS = valor
            };
        }

        public TCOFINSOutr Obter<TCOFINSOutr>() where TCOFINSOutr : class
        {
            return _cOFINSOutr as TCOFINSOutr;
        }
    }

    /// <summary>
    /// The fields are declared in a different order from the constructor parameters, so the order
    /// that matters is the one used in Criar.
    /// </summary>
    public class COFINSOutrFacadeFactory
    {
        private int _codigoCST;
        private decimal _percentual;
        private decimal _quantidadeVendida;
        private decimal _valor;
        private decimal _valorBaseCalculo;
        private decimal _valorUnidade;

        public COFINSOutrFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public COFINSOutrFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public COFINSOutrFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public COFINSOutrFacadeFactory SetarQuantidadeVendida(decimal quantidadeVendida)
        {
            _quantidadeVendida = quantidadeVendida;
            return this;
        }

        public COFINSOutrFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public COFINSOutrFacadeFactory SetarValorUnidade(decimal valorUnidade)
        {
            _valorUnidade = valorUnidade;
            return this;
        }

        /// <summary>
        /// Passes values in constructor order (CST, base, rate, quantity, per-unit value, amount);
        /// since four of these are decimals, a misordered argument would still compile.
        /// </summary>
        public ICOFINSOutrFacade Criar()
        {
            return new COFINSOutrBaseFacade(_codigoCST,
                                        _valorBaseCalculo,
                                         _percentual,
                                        _quantidadeVendida,
                                        _valorUnidade,
                                         _valor);
        }
    }

    /// <summary>
    /// Wraps a COFINSQtde group based on quantity, holding CST, quantity, a per-unit value and the
    /// amount.
    /// </summary>
    public class COFINSQtdeBaseFacade : ICOFINSQtdeFacade
    {
        private readonly COFINSQtde _cOFINSQtde;

        /// <summary>
        /// The argument named percentual is stored in vAliqProd next to qBCProd, not in a
        /// percentage field.
        /// </summary>
        public COFINSQtdeBaseFacade(int codigoCST,
                                   decimal quantidade,
                                   decimal percentual,                                 
                                   decimal valor)
        {
            _cOFINSQtde = new COFINSQtde
            {
                CST = codigoCST,
                qBCProd = quantidade,
                vAliqProd = percentual,
                vCOFINS = valor
            };
        }

        public TCOFINSQtde Obter<TCOFINSQtde>() where TCOFINSQtde : class
        {
            return _cOFINSQtde as TCOFINSQtde;
        }
    }

    /// <summary>
    /// Fluent builder for COFINSQtdeBaseFacade; each value defaults to zero until set.
    /// </summary>
    public class COFINSQtdeFacadeFactory
    {
        private int _codigoCST;
        private decimal _quantidade;
        private decimal _percentual;
        private decimal _valor;

        public COFINSQtdeFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public COFINSQtdeFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public COFINSQtdeFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public COFINSQtdeFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// Example: SetarQuantidade(10m).SetarPercentual(0.5m).SetarValor(5m).Criar() gives qBCProd
        /// 10, vAliqProd 0.5 and vCOFINS 5, with CST 0 because it was never set.
        /// </summary>
        public ICOFINSQtdeFacade Criar()
        {
            return new COFINSQtdeBaseFacade(_codigoCST,
                                         _quantidade,
                                         _percentual,                                        
                                         _valor);
        }
    }
}
